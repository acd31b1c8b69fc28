public partial class ContentPages_SetupSite
{
    protected zalnoRo.WebControls.TextBoxPlus txtHeaderTitle;
    protected Controls_txtHtmlSimple txtHtml1;
}
