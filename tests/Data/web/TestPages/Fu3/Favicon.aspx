<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="uploadFavicon" Src="~/Root/Setup/Controls/uploadFavicon.ascx" %>
<%-- Test page: the setup's favicon upload, saved by btnSave as the setup's finish does. --%>
<script runat="server">
protected void btnSave_Click(object sender, EventArgs e)
{
    try { UploadFavicon1.SaveFavIcon(); Response.Write("[saved]"); }
    catch (InvalidOperationException) { Response.Write("[nothing to save]"); }
}
</script>
<html><body><form id="form1" runat="server">
<uc:uploadFavicon ID="UploadFavicon1" runat="server" />
<asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" Text="Save" />
</form></body></html>
