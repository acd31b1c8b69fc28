public partial class Admin_UploadPictures
{
    protected UserControls.GaugesForUpload gaugesForUpload1;

    protected UserControls.Controls_InlineMessage InlineMessage1;

    protected Controls_mediaCategory MediaCategory1;

    protected System.Web.UI.WebControls.DropDownList ddImageSize;

    protected System.Web.UI.WebControls.DropDownList ddThumbnailSize;

    protected System.Web.UI.HtmlControls.HtmlGenericControl liThumbnailSize;

    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbSharpen;

    protected System.Web.UI.HtmlControls.HtmlGenericControl liSharpen;

    protected Telerik.Web.UI.RadUpload RadUpload1;

    protected Telerik.Web.UI.RadProgressArea RadProgressArea1;

    protected Telerik.Web.UI.RadProgressManager RadProgressManager1;
}
