public partial class Controls_jQuery_jEditable
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEditableElement;

    protected System.Web.UI.WebControls.Literal litContent;

    protected System.Web.UI.WebControls.PlaceHolder phEditableDescriptionScript;
}
