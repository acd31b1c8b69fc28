<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="pageSize" Src="~/Controls/pageSize.ascx" %>
<%-- Test page: the page size chooser as the lists declare it. --%>
<html><body><form id="form1" runat="server">
<uc:pageSize ID="PageSize1" runat="server" OnSelectedPageSizeChanged="PageSize1_SelectedPageSizeChanged" />
<script runat="server">
protected void PageSize1_SelectedPageSizeChanged(object sender, EventArgs e)
{
    Response.Write("[changed " + (int)PageSize1.SelectedValue + "]");
}
protected override void OnPreRender(EventArgs e)
{
    base.OnPreRender(e);
    Response.Write("[selected " + (int)PageSize1.SelectedValue + "]");
}
</script>
</form></body></html>
