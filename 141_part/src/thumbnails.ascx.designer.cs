public partial class Controls_thumbnails
{
    protected System.Web.UI.WebControls.PlaceHolder phReorderInstructions;

    protected System.Web.UI.WebControls.Repeater rptThumbnails;

    protected System.Web.UI.WebControls.PlaceHolder phDragSortScript;
}
