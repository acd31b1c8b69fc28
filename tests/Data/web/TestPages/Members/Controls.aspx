<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddGender" Src="~/Controls/ddGender.ascx" %>
<%@ Register TagPrefix="uc" TagName="litCountry" Src="~/Controls/litCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="litMustBeLoggedIn" Src="~/Controls/Common/litMustBeLoggedIn.ascx" %>
<%-- Test page: the members' field controls on a page without the licence gate. --%>
<html><body><form id="form1" runat="server">
<uc:ddCountry ID="ddCountry1" runat="server" />
<uc:ddGender ID="ddGender1" runat="server" />
[<uc:litCountry ID="litCountry1" runat="server" Text="Germany" />]
<uc:litMustBeLoggedIn ID="litMustBeLoggedIn1" runat="server" />
</form></body></html>
