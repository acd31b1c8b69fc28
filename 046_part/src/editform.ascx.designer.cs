public partial class Controls_Form_editForm
{
    protected Controls_Form_ddForms ddForms1;
    protected zalnoRo.WebControls.TextBoxPlus txtName;
    protected zalnoRo.WebControls.TextBoxPlus txtDescription;
    protected Moxiecode.TinyMCE.Web.TextArea txtInstructions;
    protected Controls_Form_listEditFormFields ListEditFormFields1;
    protected Moxiecode.TinyMCE.Web.TextArea txtInstructionsBottom;
    protected zalnoRo.WebControls.TextBoxPlus txtSubmitButton;
    protected Moxiecode.TinyMCE.Web.TextArea txtConfirmation;
    protected UserControls.Controls_txtEmail txtEmail1;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbStoreResults;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbIsLocked;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liVideoChat;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbEnableVideoChat;
}
