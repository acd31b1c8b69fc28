/*
 * Renders an RSS feed block: a header with a title link and a description, plus a repeater of feed
 * items inside a list element. Most public properties read and write the child controls directly,
 * so their values live in those controls rather than in fields. TextColor is applied in two
 * places: on each item link as it data-binds, and on the list element just before rendering.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using MediaLibrarian.WebCode;

public class usercontrols_rss : System.Web.UI.UserControl
{
    protected HyperLink hlRss;
    protected Label lblDescription;
    protected HtmlGenericControl RssHeader1;
    protected Repeater rptRSS;
    protected HtmlGenericControl ulElement;

    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }

    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    public usercontrols_rss()
    {
    }

    /// <summary>
    /// Setting this shows or hides the whole header block by toggling its Visible flag.
    /// </summary>
    public bool DisplayHeader
    {
        get { return RssHeader1.Visible; }
        set { RssHeader1.Visible = value; }
    }

    private bool _displayDate;

    public bool DisplayDate
    {
        get { return _displayDate; }
        set { _displayDate = value; }
    }

    /// <summary>
    /// Title, Link and DisplayTitle all act on the same header hyperlink.
    /// </summary>
    public bool DisplayTitle
    {
        get { return hlRss.Visible; }
        set { hlRss.Visible = value; }
    }
    public bool DisplayDescription
    {
        get { return lblDescription.Visible; }
        set { lblDescription.Visible = value; }
    }
    public string Title
    {
        get { return hlRss.Text; }
        set { hlRss.Text = value; }
    }
    public string Description
    {
        get { return lblDescription.Text; }
        set { lblDescription.Text = value; }
    }
    public string Link
    {
        get { return hlRss.NavigateUrl; }
        set { hlRss.NavigateUrl = value; }
    }
    /// <summary>
    /// Write-only: it only sets the repeater's data source, so items appear once the repeater is
    /// data-bound.
    /// </summary>
    public List<RSSItem> Items
    {
        set { rptRSS.DataSource = value; }
    }

    private Color? _textColor;
    public Color? TextColor
    {
        get { return _textColor; }
        set { _textColor = value; }
    }

    /// <summary>
    /// Handles DataBinding for each item hyperlink in the repeater, colouring it only when a colour
    /// was set.
    /// </summary>
    protected void rssItem_DataBinding(object sender, EventArgs e)
    {
        HyperLink link = sender as HyperLink;
        if (TextColor != null)
        {
            link.ForeColor = TextColor.Value;
        }
    }

    /// <summary>
    /// Adds the colour to the list's inline style before the base render writes the markup; for
    /// example, Color.FromArgb(255, 0, 0) becomes "#FF0000".
    /// </summary>
    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        if (TextColor != null)
            ulElement.Style.Add(HtmlTextWriterStyle.Color,
                                ColorTranslator.ToHtml(TextColor.Value));
        base.Render(writer);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
