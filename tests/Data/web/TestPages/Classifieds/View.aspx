<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="viewClassified" Src="~/Controls/Classifieds/viewClassified.ascx" %>
<%-- Test page: the ad of ?ClassifiedID= (site from ?sn=) shown as Classified.aspx shows it. --%>
<html><head runat="server"><title></title></head><body><form id="form1" runat="server">
<uc:viewClassified ID="viewClassified1" runat="server" />
</form></body></html>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    if (IsPostBack) return;
    viewClassified1.DataSource = MediaLibrarian.WebCode.StateHelper.GetCurrentClassified();
    viewClassified1.DataBind();
}
</script>
