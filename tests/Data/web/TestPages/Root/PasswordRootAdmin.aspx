<%@ Page Language="C#" %>
<%-- Test page: the setup's root admin password step, saving the password given in the query. --%>
<%@ Register TagPrefix="uc" TagName="passwordRootAdmin" Src="~/Root/Admin/Controls/passwordRootAdmin.ascx" %>
<script runat="server">
protected void Page_Load(object sender, EventArgs e)
{
    PasswordRootAdmin1.PasswordTextBox.Text = Request.QueryString["password"];
    PasswordRootAdmin1.PasswordConfirmTextBox.Text = Request.QueryString["confirm"];
    Validate();
    Response.Write("[saved " + PasswordRootAdmin1.SaveNewPassword() + "]");
}
</script>
<form id="form1" runat="server"><uc:passwordRootAdmin ID="PasswordRootAdmin1" runat="server" /></form>
