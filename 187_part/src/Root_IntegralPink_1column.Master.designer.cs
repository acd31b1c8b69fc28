public partial class _template_Root_IntegralPink_1Column
{
    protected System.Web.UI.WebControls.Literal litMetaTags;
}
