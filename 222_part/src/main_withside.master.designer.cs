public partial class _template_The_Winter_Main_WithSide
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divRight;
}
