// Stands in for the RssToolkit's RssHyperLink (RssToolkit.Web.WebControls; the toolkit is not
// served by any registry). The blog page (010) points its subscribe link at the blog's feed through
// NavigateUrl. Here it is a hyperlink to the feed that also announces the feed in the page's head
// (<link rel="alternate" type="application/rss+xml">) when the page has a server-side head.
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace RssToolkit.Web.WebControls
{
    /// <summary>
    /// A link to an RSS feed, announced in the page's head as well.
    /// </summary>
    public class RssHyperLink : HyperLink
    {
        /// <summary>
        /// Adds the feed's alternate link to the page's head when the link has a URL.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (string.IsNullOrEmpty(NavigateUrl) || Page == null || Page.Header == null)
                return;
            var link = new HtmlLink();
            link.Href = ResolveClientUrl(NavigateUrl);
            link.Attributes["rel"] = "alternate";
            link.Attributes["type"] = "application/rss+xml";
            if (!string.IsNullOrEmpty(Text))
                link.Attributes["title"] = Text;
            Page.Header.Controls.Add(link);
        }
    }
}
