public partial class Controls_comments
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl liName;
    protected zalnoRo.WebControls.TextBoxPlus txtName;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liEmail;
    protected UserControls.Controls_txtEmail txtEmail1;
    protected zalnoRo.WebControls.TextBoxPlus txtWebsite;
    protected zalnoRo.WebControls.TextBoxPlus txtFeedbackComments;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvFeedbackComments;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbSubscribe;
}
