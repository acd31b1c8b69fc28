/*
 * Renders an RSS feed on the page, with display options read from the query string. Page_Load
 * builds an RSSReader from FeedURL, reads up to HowMany items and copies the feed's title, link,
 * description and items into the rss1 control. The parsing properties never throw on bad input;
 * they fall back to null or an empty string instead.
 */
using System;
using System.Drawing;
using MediaLibrarian.WebCode;

public partial class Root_RSS : System.Web.UI.Page
{
    public Color? TextColor
    {
        get
        {
            var strTextColor = Request.QueryString["textcolor"];
            if (string.IsNullOrEmpty(strTextColor))
            {
                return null;
            }
            try
            {
                // Accepts forms such as "#FF0000" or "red"; any parse error is caught below, so an
                // invalid value yields null.
                var colour = System.Drawing.ColorTranslator.FromHtml(Server.UrlDecode(strTextColor));
                return colour;
            }
            catch
            {
                return null;
            }
        }
    }

    public string FeedURL
    {
        get
        {
            var strURL = Request.QueryString["feedurl"];
            if (string.IsNullOrEmpty(strURL))
            {
                return string.Empty;
            }

            strURL = Server.UrlDecode(strURL);
            if (!strURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
                && !strURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                strURL = "http://" + strURL;
            }

            Uri validUrl;
            // Only an absolute URI is returned; anything else gives an empty string.
            if (Uri.TryCreate(Server.UrlDecode(strURL), UriKind.Absolute, out validUrl))
            {
                return validUrl.ToString();
            }

            return string.Empty;
        }
    }

    public bool DisplayHeader
    {
        // Only the exact value "1" hides the header; a missing or other value shows it.
        get { return Request.QueryString["hideheader"] != "1"; }
    }

    public int? HowMany
    {
        get
        {
            int iHowMany;
            // A missing or non-numeric value makes TryParse fail, giving null.
            if (int.TryParse(Request.QueryString["howmany"], out iHowMany))
            {
                return iHowMany;
            }
            return null;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        var reader = new RSSReader(FeedURL);
        reader.ReadFeedSafe(HowMany);

        rss1.Title = reader.Title;
        rss1.Link = reader.Link;
        rss1.Description = reader.Description;
        rss1.Items = reader.Items;
        rss1.DisplayHeader = DisplayHeader;
        rss1.DisplayDate = true;
        rss1.TextColor = TextColor;

        // Binding comes last so the control renders with every property above already set.
        rss1.DataBind();
    }
}
