public partial class _template_The_Summer_Main_WithSide
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl divRight;
}
