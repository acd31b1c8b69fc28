// Stands in for the web-part manager of System.Web.UI.WebControls.WebParts, which Mono's
// System.Web lacks. Only what the portal's controls call: the page's manager, its display mode
// (browse or edit, kept in view state) and the event raised when the mode changes.
using System;
using System.Web.UI;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// A display mode of the web parts of a page, known by its name.
    /// </summary>
    public class WebPartDisplayMode
    {
        private readonly string _name;

        public WebPartDisplayMode(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null");
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }
    }

    public class WebPartDisplayModeEventArgs : EventArgs
    {
        private readonly WebPartDisplayMode _oldDisplayMode;

        public WebPartDisplayModeEventArgs(WebPartDisplayMode oldDisplayMode)
        {
            _oldDisplayMode = oldDisplayMode;
        }

        public WebPartDisplayMode OldDisplayMode
        {
            get { return _oldDisplayMode; }
        }
    }

    public delegate void WebPartDisplayModeEventHandler(object sender, WebPartDisplayModeEventArgs e);

    /// <summary>
    /// The manager of a page's web parts; one a page.
    /// </summary>
    public class WebPartManager : Control
    {
        public static readonly WebPartDisplayMode BrowseDisplayMode = new WebPartDisplayMode("Browse");
        public static readonly WebPartDisplayMode EditDisplayMode = new WebPartDisplayMode("Edit");

        private static readonly object _pageItemKey = typeof(WebPartManager);

        public event WebPartDisplayModeEventHandler DisplayModeChanged;

        /// <summary>
        /// The manager declared on the page, or null when it has none.
        /// </summary>
        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            if (page == null) throw new ArgumentNullException("page", "page can't be null");
            return page.Items[_pageItemKey] as WebPartManager;
        }

        public WebPartDisplayMode DisplayMode
        {
            get { return ViewState["DisplayMode"] as string == EditDisplayMode.Name ? EditDisplayMode : BrowseDisplayMode; }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "value can't be null");
                WebPartDisplayMode old = DisplayMode;
                if (old == value)
                    return;
                ViewState["DisplayMode"] = value.Name;
                if (DisplayModeChanged != null)
                    DisplayModeChanged(this, new WebPartDisplayModeEventArgs(old));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page.Items.Contains(_pageItemKey))
                throw new InvalidOperationException("A page can have only one WebPartManager.");
            Page.Items[_pageItemKey] = this;
        }
    }
}
