/*
 * Shows one media item in a viewer that matches its type: a linked picture, a video player or an
 * audio player, with the other two hidden. FillControlsFromInstance resets the view, sets each
 * viewer's visibility and optional width, then points the visible viewer at the item's file path
 * resolved for this control. Width is kept in ViewState across postbacks. Render derives the video
 * player's height from its width just before output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

public partial class Controls_viewMedia : InstanceBoundUserControl<Media, Guid>
{
    public int Width
    {
        // An unset width reads as 0, which leaves the viewers' own widths unchanged.
        get { return (int) (ViewState["Width"] ?? 0); }
        set { ViewState["Width"] = value; }
    }

    protected override void FillControlsFromInstance(Media instance)
    {
        // The reset comes before the null check, so a null instance leaves an empty view.
        ClearControl();
        if (instance == null)
            return;
        aImgPhoto.Visible = instance.Type == MediaType.Picture;
        panelMediaPlayer.Visible = instance.Type == MediaType.Video;
        panelAudioPlayer.Visible = instance.Type == MediaType.Audio;
        if(Width > 0)
        {
            imgPhoto.Width = Width;
            panelMediaPlayer.Width = Width;
            panelAudioPlayer.Width = Width;
        }
        switch (instance.Type)
        {
            case MediaType.Picture:
                imgPhoto.ImageUrl = instance.FilePath.ResolveMediaFilePath(this);
                aImgPhoto.HRef = imgPhoto.ImageUrl;
                break;
            case MediaType.Video:
                MediaPlayer1.Filename = instance.FilePath.ResolveMediaFilePath(this);
                break;
            case MediaType.Audio:
                AudioPlayer1.Src = instance.FilePath.ResolveMediaFilePath(this);
                break;
            default:
                // A type other than these three hides all viewers first, then throws here.
                throw new NotSupportedException("Not supported media type for media view control.");
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    public const int VideoPlayerControlsHeight = 64;

    protected override void Render(HtmlTextWriter writer)
    {
        // The 4:3 height plus room for the player controls is set at render time, so a width 640
        // gives 480 + 64 = 544.
        MediaPlayer1.Height = (int) (MediaPlayer1.Width/(4/(double) 3)) + VideoPlayerControlsHeight;
        base.Render(writer);
    }
}
