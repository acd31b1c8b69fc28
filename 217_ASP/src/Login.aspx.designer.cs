namespace ASP
{
    public partial class Root_Admin_Login
    {
        protected UserControls.Controls_InlineMessage InlineMessage1;
        protected zalnoRo.WebControls.TextBoxPlus txtUserName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvUserName;
        protected zalnoRo.WebControls.TextBoxPlus txtPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;
        protected System.Web.UI.WebControls.Button btnLogin;
    }
}
