<%@ Page Language="C#" AutoEventWireup="true" Inherits="MediaLibrarian.Tests.CreateSiteTestPage" %>
<%@ Register TagPrefix="uc" TagName="wizardCreateNewSite" Src="~/Controls/wizardCreateNewSite.ascx" %>
<%-- Test page: the site creation wizard as Root/Create.aspx declares it, and a button that runs its creation code behind the licence check. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" />
<uc:wizardCreateNewSite ID="wizard1" runat="server" />
<asp:Button ID="btnBehindGate" runat="server" OnClick="btnBehindGate_Click" />
</form></body></html>
