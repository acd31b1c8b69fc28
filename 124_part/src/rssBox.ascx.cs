/*
 * Renders an RSS box: a header link, an optional description block and a repeater of RSSItem
 * entries. Its public properties read and write straight through to the child controls. The only
 * exception is DisplayDate, which is kept in a private field.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

public class usercontrols_rssBox : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.HyperLink hlRss;
    protected System.Web.UI.HtmlControls.HtmlGenericControl h2Header;
    protected System.Web.UI.WebControls.Label lblDescription;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divDescription;
    protected System.Web.UI.WebControls.Repeater rptRSS;

    private bool _displayDate;

    protected ProfileCommon Profile
    {
      // Casts the request's profile to the typed ProfileCommon; the cast throws if the profile is
      // of another type.
      get { return (ProfileCommon) Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
      get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    public bool DisplayDate
    {
        get { return _displayDate; }
        set { _displayDate = value; }
    }

    public bool DisplayTitle
    {
        // Uses the hyperlink's own Visible flag, so hiding the title also hides its Link.
        get { return hlRss.Visible; }
        set { hlRss.Visible = value; }
    }

    public bool DisplayDescription
    {
        // Toggles the whole description div, not just the label inside it.
        get { return divDescription.Visible; }
        set { divDescription.Visible = value; }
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

    public List<RSSItem> Items
    {
        // Write-only; it only stores the list as the repeater's DataSource, which renders after a
        // DataBind.
        set { rptRSS.DataSource = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
