public partial class Controls_feedbackQuestion
{
    protected System.Web.UI.WebControls.Panel panelMain;
    protected zalnoRo.WebControls.TextBoxPlus txtEmail;
    protected zalnoRo.WebControls.TextBoxPlus txtQuestion;
    protected System.Web.UI.WebControls.Panel panelConfirm;
}
