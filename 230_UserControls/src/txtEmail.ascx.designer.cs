namespace UserControls
{
    public partial class Controls_txtEmail
    {
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
    }
}
