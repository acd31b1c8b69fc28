public partial class _template_Root_IntegralGreen_1Column
{
    protected System.Web.UI.WebControls.Literal litMetaTags;
}
