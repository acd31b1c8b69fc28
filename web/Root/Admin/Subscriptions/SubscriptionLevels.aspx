<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.WebCode.BaseRootAdminPage" %>
<%@ Register TagPrefix="uc" TagName="gridSubscriptionLevels" Src="~/Root/Admin/Controls/gridSubscriptionLevels.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
        <uc:gridSubscriptionLevels ID="gridSubscriptionLevels1" runat="server" />
    </form>
</body>
</html>
