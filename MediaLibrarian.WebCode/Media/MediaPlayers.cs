using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MediaLibrarianWeb.CustomWebControls
{
    /// <summary>
    /// Plays a video file in the browser's own player (an HTML5 video element with controls).
    /// </summary>
    public class MediaPlayer : WebControl
    {
        public MediaPlayer()
            : base("video")
        {
        }

        /// <summary>
        /// The URL of the video.
        /// </summary>
        public string Filename
        {
            get { return (string)ViewState["Filename"]; }
            set { ViewState["Filename"] = value; }
        }

        [DefaultValue(320)]
        public new int Width
        {
            get { return (int)(ViewState["Width"] ?? 320); }
            set { ViewState["Width"] = value; }
        }

        [DefaultValue(240)]
        public new int Height
        {
            get { return (int)(ViewState["Height"] ?? 240); }
            set { ViewState["Height"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(Filename ?? ""));
            writer.AddAttribute(HtmlTextWriterAttribute.Width, Width.ToString());
            writer.AddAttribute(HtmlTextWriterAttribute.Height, Height.ToString());
            writer.AddAttribute("controls", "controls");
        }
    }

    /// <summary>
    /// Plays an audio file in the browser's own player (an HTML5 audio element with controls).
    /// </summary>
    public class AudioPlayer : WebControl
    {
        public AudioPlayer()
            : base("audio")
        {
        }

        /// <summary>
        /// The URL of the audio.
        /// </summary>
        public string Src
        {
            get { return (string)ViewState["Src"]; }
            set { ViewState["Src"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(Src ?? ""));
            writer.AddAttribute("controls", "controls");
        }
    }
}
