<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.WebCode.BaseRootAdminPage" %>
<%@ Register TagPrefix="uc" TagName="listTransactions" Src="~/Root/Admin/Controls/listTransactions.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
        <uc:listTransactions ID="listTransactions1" runat="server" />
    </form>
</body>
</html>
