public partial class Controls_editMediaCategory
{
    protected zalnoRo.WebControls.TextBoxPlus txtCategoryName;

    protected zalnoRo.WebControls.TextBoxPlus txtCategoryDescription;

    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbCategoryIsPublic;

    protected System.Web.UI.HtmlControls.HtmlGenericControl liIsPublic;
}
