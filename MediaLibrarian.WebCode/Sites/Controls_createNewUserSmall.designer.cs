public partial class Controls_createNewUserSmall
{
    protected global::zalnoRo.WebControls.TextBoxPlus txtUserName;

    protected global::zalnoRo.WebControls.TextBoxPlus txtEmail;

    protected global::zalnoRo.WebControls.TextBoxPlus txtPassword;

    protected global::System.Web.UI.WebControls.Label labError;
}
