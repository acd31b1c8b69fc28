public partial class Root_TopRated
{
    protected System.Web.UI.WebControls.PlaceHolder phLeft;

    protected System.Web.UI.WebControls.PlaceHolder phTop;

    protected Controls_pageSize PageSize1;

    protected Controls_contextTimePeriods TimePeriod1;

    protected Controls_thumbnails Thumbnails1;

    protected System.Web.UI.WebControls.PlaceHolder phBottom;
}
