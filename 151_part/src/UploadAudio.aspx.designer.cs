public partial class Admin_UploadAudio
{
    protected Controls_helpSingleTopic HelpSingleTopic1;

    protected UserControls.GaugesForUpload gaugesForUpload1;

    protected UserControls.Controls_InlineMessage InlineMessage1;

    protected Controls_mediaCategory MediaCategory1;

    protected System.Web.UI.UpdatePanel upMediaCategory;

    protected System.Web.UI.WebControls.Panel panelMediaCategory;

    protected zalnoRo.WebControls.TextBoxPlus txtAudioName;

    protected System.Web.UI.WebControls.RequiredFieldValidator rfvAudioName;

    protected zalnoRo.WebControls.TextBoxPlus txtDurationMinutes;

    protected zalnoRo.WebControls.TextBoxPlus txtDurationSeconds;

    protected System.Web.UI.WebControls.RangeValidator rvMinutes;

    protected System.Web.UI.WebControls.RangeValidator rvSeconds;

    protected System.Web.UI.HtmlControls.HtmlGenericControl liDuration;

    protected zalnoRo.WebControls.TextBoxPlus txtAudioDescription;

    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbAudioIsPublic;

    protected System.Web.UI.HtmlControls.HtmlGenericControl liIsPublic;

    protected System.Web.UI.WebControls.Panel panelAudioAttributes;

    protected Telerik.Web.UI.RadUpload RadUpload1;

    protected Telerik.Web.UI.RadProgressArea RadProgressArea1;

    protected Telerik.Web.UI.RadProgressManager RadProgressManager1;

    protected System.Web.UI.WebControls.Panel panelFiles;

    protected System.Web.UI.WebControls.Button btnUpload;

    protected Controls_Menu Menu1;
}
