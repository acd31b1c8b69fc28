public partial class Admin_UploadVideos : System.Web.SessionState.IRequiresSessionState
{
    protected global::Controls_helpSingleTopic HelpSingleTopic1;

    protected global::UserControls.GaugesForUpload gaugesForUpload1;

    protected global::UserControls.Controls_InlineMessage InlineMessage1;

    protected global::Controls_mediaCategory MediaCategory1;

    protected global::System.Web.UI.UpdatePanel upMediaCategory;

    protected global::System.Web.UI.WebControls.Panel panelMediaCategory;

    protected global::zalnoRo.WebControls.TextBoxPlus txtVideoName;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvVideoName;

    protected global::zalnoRo.WebControls.TextBoxPlus txtDurationMinutes;

    protected global::zalnoRo.WebControls.TextBoxPlus txtDurationSeconds;

    protected global::System.Web.UI.WebControls.RangeValidator rvMinutes;

    protected global::System.Web.UI.WebControls.RangeValidator rvSeconds;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liDuration;

    protected global::zalnoRo.WebControls.TextBoxPlus txtVideoDescription;

    protected global::MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbVideoIsPublic;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liIsPublic;

    protected global::System.Web.UI.WebControls.Panel panelVideoAttributes;

    protected global::System.Web.UI.WebControls.DropDownList ddThumbnailSize;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liThumbnailSizes;

    protected global::Controls_uploadSingleImageFile uploadThumbnail;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liUploadThumbnail;

    protected global::System.Web.UI.WebControls.Panel panelThumbnail;

    protected global::Telerik.Web.UI.RadUpload RadUpload1;

    protected global::Telerik.Web.UI.RadProgressArea RadProgressArea1;

    protected global::Telerik.Web.UI.RadProgressManager RadProgressManager1;

    protected global::System.Web.UI.WebControls.Panel panelFiles;

    protected global::System.Web.UI.WebControls.Button btnUpload;

    protected global::Controls_Menu Menu1;
}
