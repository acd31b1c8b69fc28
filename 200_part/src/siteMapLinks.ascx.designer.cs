public partial class Root_Admin_Controls_siteMapLinks
{
    protected System.Web.UI.WebControls.Repeater rptLinks;
    protected System.Web.UI.WebControls.SiteMapDataSource SiteMapDataSource1;
}
