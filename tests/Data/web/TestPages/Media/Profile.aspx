<%@ Page Language="C#" %>
<%-- Marks the media "id" viewed in the visitor's profile and shows how many the profile holds. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    var profile = (ProfileCommon)Context.Profile;
    profile.ViewedMediaIDs[new Guid(Request.QueryString["id"])] = DateTime.Now;
    Response.Write("[viewed " + profile.ViewedMediaIDs.Count + "]");
}
</script>
