public partial class Root_Admin_Controls_listSitesSelective
{
    protected override string GridViewControlID
    {
        get { return "GridView1"; }
    }

    protected override string DataSourceControlID
    {
        get { return "ObjectDataSource1"; }
    }
}
