public partial class _template_Root_MidnightGold_2Columns
{
    protected System.Web.UI.WebControls.SiteMapPath SiteMapPath1;
}
