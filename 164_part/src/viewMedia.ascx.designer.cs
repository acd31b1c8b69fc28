public partial class Controls_viewMedia
{
    protected System.Web.UI.HtmlControls.HtmlAnchor aImgPhoto;

    protected System.Web.UI.WebControls.Image imgPhoto;

    protected System.Web.UI.WebControls.Panel panelMediaPlayer;

    protected MediaLibrarianWeb.CustomWebControls.MediaPlayer MediaPlayer1;

    protected System.Web.UI.WebControls.Panel panelAudioPlayer;

    protected MediaLibrarianWeb.CustomWebControls.AudioPlayer AudioPlayer1;
}
