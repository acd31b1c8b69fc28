<%@ Page Language="C#" %>
<%-- Test page: signs the root admin in with the name and password of the query, as the root admin login does. --%>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    string description;
    bool signedIn = RootAdminAuthentication.Authenticate(Request.QueryString["user"], Request.QueryString["password"], out description);
    Response.Write("[" + signedIn + " " + description + "]");
}
</script>
