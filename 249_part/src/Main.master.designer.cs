public partial class _template_Touch_Main
{
    protected System.Web.UI.WebControls.HyperLink home;
}
