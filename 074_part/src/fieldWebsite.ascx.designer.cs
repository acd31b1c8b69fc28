public partial class Controls_Form_FormFields_fieldWebsite
{
    protected zalnoRo.WebControls.TextBoxPlus txtWebsite;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvWebsite;
}
