public partial class Root_Default
{
    protected System.Web.UI.WebControls.PlaceHolder phTop;
    protected System.Web.UI.WebControls.PlaceHolder phLeft;
    protected System.Web.UI.WebControls.PlaceHolder phRight;
    protected System.Web.UI.WebControls.PlaceHolder phBottom;
    protected System.Web.UI.WebControls.Login rootLogin1;
    protected Controls_txtSiteName txtSiteName1;
    protected System.Web.UI.WebControls.Button btnReserverSite;
    protected System.Web.UI.WebControls.PlaceHolder phTryDemo;
    protected System.Web.UI.WebControls.Button btnTryLiveDemo;
    protected UserControls.Controls_InlineMessage InlineMessageDemoSite;
    protected System.Web.UI.WebControls.PlaceHolder phTopMedia;
    protected System.Web.UI.WebControls.Literal litTopRated;
    protected Controls_Media_singleThumb thumbTopRated;
    protected System.Web.UI.WebControls.Literal litMostViewed;
    protected Controls_Media_singleThumb thumbMostViewed;
    protected System.Web.UI.WebControls.Panel panelAnnouncements;
    protected Controls_Announcement_listAnnouncements listAnnouncements1;
}
