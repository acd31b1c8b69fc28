<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="StyledPanel" Src="~/Controls/StyledPanel.ascx" %>
<%-- Test page: the shared controls as the site's markup declares them. --%>
<html><body><form id="form1" runat="server">
<uc:InlineMessage ID="Info1" runat="server" Type="Info" />
<uc:InlineMessage ID="Error1" runat="server" />
<uc:InlineMessage ID="Empty1" runat="server" />
<uc:StyledPanel ID="Box1" runat="server" Skin="Gray"><Header>box-header</Header><Content>box-content</Content></uc:StyledPanel>
<ml:CustomPlaceHolder ID="phOn" runat="server" VisibilityAppKeys="Test.On;Test.AlsoOn">shown-when-all-keys-on</ml:CustomPlaceHolder>
<ml:CustomPlaceHolder ID="phOff" runat="server" VisibilityAppKeys="Test.On;Test.Off">shown-when-off-key-on</ml:CustomPlaceHolder>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    Info1.Append("Saved");
    Info1.Append("Done");
    Error1.Text = "Failed";
}
</script>
</form></body></html>
