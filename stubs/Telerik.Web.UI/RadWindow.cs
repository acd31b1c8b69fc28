// Stands in for Telerik.Web.UI.RadWindow of the Telerik UI for ASP.NET AJAX suite (not served by any
// registry): a pop-up window holding another page in an iframe. Here it renders a hidden div (title
// bar, close button, an iframe whose src is NavigateUrl, status bar) and a small plain-DOM client
// object that the pages' own scripts reach through $find(clientID): setUrl, setSize, set_behaviors,
// set_visibleStatusbar, set_modal, show (also Show) and close; OnClientShow/OnClientClose name the
// global functions called with (window, args). The page inside the frame finds its window through
// window.frameElement.radWindow (or window.radWindow), e.g. to close it.
using System;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// What the user may do with a window; the values are those of the client-side
    /// Telerik.Web.UI.WindowBehaviors, so scripts may add them up.
    /// </summary>
    [Flags]
    public enum WindowBehaviors
    {
        /// <summary>Nothing: no close button, fixed place and size.</summary>
        None = 0,
        /// <summary>The window can be resized.</summary>
        Resize = 1,
        /// <summary>Kept for the client value; this stand-in has no minimize button.</summary>
        Minimize = 2,
        /// <summary>The window has a close button.</summary>
        Close = 4,
        /// <summary>Kept for the client value; this stand-in has no pin button.</summary>
        Pin = 8,
        /// <summary>Kept for the client value; this stand-in has no maximize button.</summary>
        Maximize = 16,
        /// <summary>The window can be moved by its title bar.</summary>
        Move = 32,
        /// <summary>Kept for the client value; this stand-in has no reload button.</summary>
        Reload = 64,
        /// <summary>All of the above.</summary>
        Default = Resize | Minimize | Close | Pin | Maximize | Move | Reload
    }

    /// <summary>
    /// A hidden pop-up window showing the page at <see cref="NavigateUrl"/> in an iframe; opened
    /// on the client, or at once when <see cref="VisibleOnPageLoad"/> is set.
    /// </summary>
    public class RadWindow : WebControl
    {
        /// <summary>
        /// Creates a window of the default size, 300 by 300 pixels.
        /// </summary>
        public RadWindow()
            : base(HtmlTextWriterTag.Div)
        {
            Width = Unit.Pixel(300);
            Height = Unit.Pixel(300);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the address of the page shown in the window; app-relative ("~/...")
        /// addresses are resolved against the control.
        /// </summary>
        [DefaultValue("")]
        public string NavigateUrl
        {
            get { return (string)ViewState["NavigateUrl"] ?? String.Empty; }
            set { ViewState["NavigateUrl"] = value; }
        }

        /// <summary>
        /// Gets or sets the title; when empty, the title of the page in the window is shown.
        /// </summary>
        [DefaultValue("")]
        public string Title
        {
            get { return (string)ViewState["Title"] ?? String.Empty; }
            set { ViewState["Title"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the rest of the page is covered while the window is open.
        /// </summary>
        [DefaultValue(false)]
        public bool Modal
        {
            get { return getBool("Modal", false); }
            set { ViewState["Modal"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the window opens as soon as the page is loaded.
        /// </summary>
        [DefaultValue(false)]
        public bool VisibleOnPageLoad
        {
            get { return getBool("VisibleOnPageLoad", false); }
            set { ViewState["VisibleOnPageLoad"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the status bar (showing the address) is shown. True by default.
        /// </summary>
        [DefaultValue(true)]
        public bool VisibleStatusbar
        {
            get { return getBool("VisibleStatusbar", true); }
            set { ViewState["VisibleStatusbar"] = value; }
        }

        /// <summary>
        /// Gets or sets what the user may do with the window (close, move, resize).
        /// </summary>
        [DefaultValue(WindowBehaviors.Default)]
        public WindowBehaviors Behaviors
        {
            get
            {
                object value = ViewState["Behaviors"];
                return value == null ? WindowBehaviors.Default : (WindowBehaviors)value;
            }
            set { ViewState["Behaviors"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the global client function called with (window, args) when
        /// the window opens.
        /// </summary>
        [DefaultValue("")]
        public string OnClientShow
        {
            get { return (string)ViewState["OnClientShow"] ?? String.Empty; }
            set { ViewState["OnClientShow"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the global client function called with (window, args) when
        /// the window closes; args.get_argument() gives what was passed to close().
        /// </summary>
        [DefaultValue("")]
        public string OnClientClose
        {
            get { return (string)ViewState["OnClientClose"] ?? String.Empty; }
            set { ViewState["OnClientClose"] = value; }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Registers the client script that makes the window an object found by $find.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            EnsureID();
            StandInScripts.RegisterLibrary(this);
            StringBuilder options = new StringBuilder();
            options.Append("{ url: ").Append(StandInScripts.Quote(resolvedUrl()));
            options.Append(", title: ").Append(StandInScripts.Quote(Title));
            options.Append(", modal: ").Append(StandInScripts.Bool(Modal));
            options.Append(", behaviors: ").Append((int)Behaviors);
            options.Append(", statusbar: ").Append(StandInScripts.Bool(VisibleStatusbar));
            options.Append(", visible: ").Append(StandInScripts.Bool(VisibleOnPageLoad));
            options.Append(", onClientShow: ").Append(StandInScripts.Quote(OnClientShow));
            options.Append(", onClientClose: ").Append(StandInScripts.Quote(OnClientClose));
            options.Append(" }");
            StandInScripts.RegisterStartupScript(this, "RadWindow:" + ClientID,
                String.Format("TelerikStandIn.initWindow({0}, {1});", StandInScripts.Quote(ClientID), options));
        }

        /// <summary>
        /// Adds the id, class and the hidden, fixed, column layout of the window.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadWindow" : "RadWindow " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
            writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "3000");
            writer.AddStyleAttribute("flex-direction", "column");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
            if (BackColor.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#fff");
            if (BorderStyle == BorderStyle.NotSet) writer.AddStyleAttribute("border", "1px solid #888");
        }

        /// <summary>
        /// Renders the title bar, the frame and the status bar.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            string url = resolvedUrl();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rwTitlebar");
            writer.AddStyleAttribute("display", "flex");
            writer.AddStyleAttribute("padding", "4px 6px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#e8e8e8");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rwTitle");
            writer.AddStyleAttribute("flex", "1 1 auto");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.WriteEncodedText(Title);
            writer.RenderEndTag();
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rwCloseButton");
            writer.AddAttribute(HtmlTextWriterAttribute.Title, "Close");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write("&#215;");
            writer.RenderEndTag();
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Name, ClientID);
            if (url.Length > 0) writer.AddAttribute(HtmlTextWriterAttribute.Src, url);
            writer.AddAttribute("frameborder", "0");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rwContent");
            writer.AddStyleAttribute("flex", "1 1 auto");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            writer.AddStyleAttribute("border", "0");
            writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Class, "rwStatusbar");
            writer.AddStyleAttribute("padding", "2px 6px");
            writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "smaller");
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#f4f4f4");
            if (!VisibleStatusbar) writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.WriteEncodedText(url);
            writer.RenderEndTag();
        }

        #endregion

        private string resolvedUrl()
        {
            string url = NavigateUrl;
            return url.Length == 0 ? url : ResolveUrl(url);
        }

        private bool getBool(string key, bool defaultValue)
        {
            object value = ViewState[key];
            return value == null ? defaultValue : (bool)value;
        }
    }
}
