public partial class Controls_comments
{
    protected zalnoRo.WebControls.TextBoxPlus txtFeedbackComments;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvFeedbackComments;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liName;
    protected zalnoRo.WebControls.TextBoxPlus txtName;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
    protected zalnoRo.WebControls.TextBoxPlus txtWebsite;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liEmail;
    protected UserControls.Controls_txtEmail txtEmail1;
    protected System.Web.UI.WebControls.CheckBox cbSubscribe;
}
