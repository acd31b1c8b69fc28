public partial class Controls_Classifieds_editClassified
{
    protected Controls_Classifieds_ddClassifiedCategory ddClassifiedCategory1;
    protected zalnoRo.WebControls.TextBoxPlus txtTitle;
    protected Controls_txtHtmlSimple txtDescription;
    protected System.Web.UI.WebControls.HiddenField hfHasPicture;
    protected Controls_ddCountry ddCountry1;
    protected zalnoRo.WebControls.TextBoxPlus txtState;
    protected zalnoRo.WebControls.TextBoxPlus txtCity;
    protected zalnoRo.WebControls.TextBoxPlus txtLocation;
    protected System.Web.UI.WebControls.DropDownList ddDuration;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liCompansation;
    protected zalnoRo.WebControls.TextBoxPlus txtCompensation;
    protected System.Web.UI.WebControls.CheckBox cbFree;
    protected Controls_Classifieds_listEditCustomFields listCustomFields1;
}
