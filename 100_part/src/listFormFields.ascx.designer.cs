public partial class Controls_Form_listFormFields
{
    protected System.Web.UI.WebControls.Repeater rptFormFields;
}
