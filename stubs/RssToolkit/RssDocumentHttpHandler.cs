// Stands in for the RssToolkit's feed handler base (RssToolkit.Rss.RssDocumentHttpHandler, with the
// channel and item it writes; the toolkit is not served by any registry). The portal's
// FeedHttpHandler (281) derives from it. Here the handler makes an empty channel, lets the subclass
// fill it in PopulateChannel, and writes it as an RSS 2.0 document (text/xml, UTF-8, dates in
// RFC 822 form). The portal reads feeds with its own RSSReader, so nothing of the toolkit's feed
// reading is stood in for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Xml;

namespace RssToolkit.Rss
{
    /// <summary>
    /// One item of an RSS channel.
    /// </summary>
    public class RssItem
    {
        #region Properties

        /// <summary>
        /// Gets or sets the item's title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the URL of the item.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the item's description (HTML as text).
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets when the item was published; null writes no date.
        /// </summary>
        public DateTime? PubDate { get; set; }

        #endregion
    }

    /// <summary>
    /// An RSS channel: its title, link and description and its items in order.
    /// </summary>
    public class RssChannel
    {
        #region Fields

        private readonly List<RssItem> _items = new List<RssItem>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the channel's title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the URL of the site the channel belongs to.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the channel's description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the channel's items, in the order they are written.
        /// </summary>
        public List<RssItem> Items
        {
            get { return _items; }
        }

        #endregion
    }

    /// <summary>
    /// An HTTP handler that writes the channel its subclass fills as an RSS 2.0 document.
    /// </summary>
    public class RssDocumentHttpHandler : IHttpHandler
    {
        #region Fields

        private RssChannel _channel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the channel being written; PopulateChannel fills it.
        /// </summary>
        protected RssChannel Channel
        {
            get { return _channel; }
        }

        /// <summary>
        /// Gets false: the channel belongs to one request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills Channel for the request. The channel name is the query's "chan" value (may be
        /// null) and the user name the signed-in user's (null when nobody is signed in). This base
        /// adds nothing, so the document has an empty channel.
        /// </summary>
        protected virtual void PopulateChannel(string channelName, string userName)
        {
        }

        /// <summary>
        /// Fills the channel and writes it as RSS 2.0.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            if (context == null) throw new ArgumentNullException("context", "context can't be null");

            _channel = new RssChannel();
            string userName = (context.User != null && context.User.Identity.IsAuthenticated) ? context.User.Identity.Name : null;
            PopulateChannel(context.Request.QueryString["chan"], userName);

            context.Response.ContentType = "text/xml";
            context.Response.ContentEncoding = Encoding.UTF8;
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, settings))
            {
                WriteRss(writer, _channel);
            }
        }

        /// <summary>
        /// Writes the channel as an RSS 2.0 document.
        /// </summary>
        private static void WriteRss(XmlWriter writer, RssChannel channel)
        {
            if (writer == null) throw new ArgumentNullException("writer", "writer can't be null");
            if (channel == null) throw new ArgumentNullException("channel", "channel can't be null");

            writer.WriteStartDocument();
            writer.WriteStartElement("rss");
            writer.WriteAttributeString("version", "2.0");
            writer.WriteStartElement("channel");
            // RSS 2.0 requires title, link and description on the channel, so they are written even
            // when empty.
            writer.WriteElementString("title", channel.Title ?? string.Empty);
            writer.WriteElementString("link", channel.Link ?? string.Empty);
            writer.WriteElementString("description", channel.Description ?? string.Empty);
            foreach (RssItem item in channel.Items)
            {
                writer.WriteStartElement("item");
                if (item.Title != null)
                    writer.WriteElementString("title", item.Title);
                if (item.Link != null)
                    writer.WriteElementString("link", item.Link);
                if (item.Description != null)
                    writer.WriteElementString("description", item.Description);
                if (item.PubDate.HasValue)
                    writer.WriteElementString("pubDate", ToRfc822(item.PubDate.Value));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        /// <summary>
        /// Returns the date in RFC 822 form in GMT, e.g. "Tue, 03 Jun 2008 09:39:21 GMT"; a date of
        /// unspecified kind is taken as local time.
        /// </summary>
        private static string ToRfc822(DateTime date)
        {
            DateTime utc = date.Kind == DateTimeKind.Utc ? date : date.ToUniversalTime();
            return utc.ToString("ddd, dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " GMT";
        }

        #endregion
    }
}
