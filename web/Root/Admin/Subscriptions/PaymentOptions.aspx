<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Subscriptions_PaymentOptions" %>
<%@ Register TagPrefix="uc" TagName="gridPaymentSchema" Src="~/Root/Admin/Controls/gridPaymentSchema.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
        <uc:gridPaymentSchema ID="gridPaymentSchema1" runat="server" />
    </form>
</body>
</html>
