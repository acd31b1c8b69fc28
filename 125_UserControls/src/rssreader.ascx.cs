/*
 * Shows an RSS feed inside a personalizable web part, with the feed address, the item count and
 * the title, description and date switches editable per user. The `FeedURL` getter turns the
 * stored value into an absolute address, or an empty string if it can't. At pre-render, a
 * non-empty address is read through `RSSReader`, and the feed's title, link, description and items
 * are copied into the `rss1` box before data binding. When the address is empty, the box is hidden
 * and the `litNoFeed` literal is shown instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls.WebParts;
using MediaLibrarian.WebCode;

namespace UserControls
{
    public class Widgets_RSSReader : WidgetUserControl
    {
        protected usercontrols_rssBox rss1;
        protected Literal litNoFeed;

        private string _feedURL;
        private bool _displayTitle = true;
        private bool _displayDate = true;

        protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
        protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

        /// <summary>
        /// Determines the url of the rss feed.
        /// </summary>
        [WebBrowsable(true)]
        [Personalizable(true)]
        [LocalizedWebDisplayName("FeedURL_Text")]
        [LocalizedWebDescription("FeedURL_Description")]
        public string FeedURL
        {
            get
            {
                // A null or empty stored value gives an empty result, which `OnPreRender` treats
                // as having no feed.
                if (string.IsNullOrEmpty(_feedURL))
                    return string.Empty;
                // The stored value is URL-decoded once on each read and is not written back, so
                // every read gives the same address.
                string feedURL = Server.UrlDecode(_feedURL);
                if (!feedURL.StartsWith("http://") && !feedURL.StartsWith("https://"))
                    feedURL = "http://" + feedURL;
                // If the text still doesn't parse as an absolute URI, the getter returns an empty
                // string instead of throwing, and the control shows the no-feed literal.
                if (Uri.TryCreate(feedURL, UriKind.Absolute, out Uri feedUri))
                    return feedUri.ToString();

                return string.Empty;
            }
            set { _feedURL = value; }
        }

        /// <summary>
        /// Determines if the title of the feed is displayed or not.
        /// </summary>
        [WebBrowsable(true)]
        [Personalizable(true)]
        [LocalizedWebDisplayName("DisplayTitle_Text")]
        [LocalizedWebDescription("DisplayTitle_Description")]
        public bool DisplayTitle { get { return _displayTitle; } set { _displayTitle = value; } }

        /// <summary>
        /// Determines if the description(subtitle) of the feed is displayed or not.
        /// </summary>
        [WebBrowsable(true)]
        [Personalizable(true)]
        [LocalizedWebDisplayName("DisplayDescription_Text")]
        [LocalizedWebDescription("DisplayDescription_Description")]
        public bool DisplayDescription
        {
            get { return _displayDescription; }
            set { _displayDescription = value; }
        }

        private bool _displayDescription;
        private int? _howMany;

        /// <summary>
        /// Determines how many items should be displayed.
        /// </summary>
        [WebBrowsable(true)]
        [Personalizable(true)]
        [LocalizedWebDisplayName("HowManyItems_Text")]
        [LocalizedWebDescription("HowManyItems")]
        [WebEditor("~/Widgets/PropertyEditors/ddNumber.ascx")]
        public int? HowMany
        {
            // Null, zero and negative values read back as 5, but the stored value is left as set.
            // For example, setting -3 reads as 5, and setting 10 reads as 10.
            get { return (_howMany == null || _howMany < 1) ? 5 : _howMany; }
            set { _howMany = value; }
        }

        /// <summary>
        /// Determines if the item's posted date should be displayed.
        /// </summary>
        [WebBrowsable(true)]
        [Personalizable(true)]
        [LocalizedWebDisplayName("DisplayDate_Text")]
        [LocalizedWebDescription("DisplayDate_Description")]
        public bool DisplayDate
        {
            get { return _displayDate; }
            set { _displayDate = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        { }

        /// <summary>
        /// The feed is read at pre-render, which follows postback event handling, so property
        /// values changed earlier in the same request are used.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Each read of `FeedURL` decodes and parses the stored value again; it is read twice
            // here.
            var noFeed = string.IsNullOrEmpty(FeedURL);
            if (!noFeed)
            {
                RSSReader feed = new RSSReader(FeedURL);

                // When the returned flag is false, the title and description are shown whatever
                // the user's settings say.
                var display = feed.ReadFeedSafe(HowMany);
                rss1.Title = feed.Title;
                rss1.Link = feed.Link;
                rss1.Description = feed.Description;
                rss1.Items = feed.Items;
                rss1.DisplayTitle = DisplayTitle || !display;
                rss1.DisplayDescription = DisplayDescription || !display;
                rss1.DisplayDate = DisplayDate;
                rss1.DataBind();
            }
            // Exactly one of `rss1` and `litNoFeed` ends up visible.
            rss1.Visible = !noFeed;
            litNoFeed.Visible = !rss1.Visible;
        }
    }
}
