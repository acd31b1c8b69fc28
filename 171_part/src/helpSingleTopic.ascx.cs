/*
 * Renders a help link that opens an embedded iframe window. At render time, the window is pointed
 * at the single-help-topic page, with the topic ID and video title passed in the query string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public class Controls_helpSingleTopic : System.Web.UI.UserControl
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected System.Web.UI.WebControls.LinkButton btnHelp;
    protected Controls_wndIFrame wndIFrame1;

    private string _helpTopicID;
    private string _videoTitle;

    protected ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }


    public string HelpTopicID
    {
        get { return _helpTopicID; }
        set { _helpTopicID = value; }
    }

    public string VideoTitle
    {
        get { return _videoTitle; }
        set { _videoTitle = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Building the URL here rather than in Page_Load picks up HelpTopicID and VideoTitle values
    /// set at any point before rendering. UrlEncode keeps a title such as "A&amp;B" from splitting
    /// the query.
    /// </summary>
    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        wndIFrame1.URL = string.Format("{0}?htid={1}&vt={2}", ResolveUrl("~/ContentPages/SingleHelpTopic.aspx"),
                                              Server.UrlEncode(HelpTopicID), Server.UrlEncode(VideoTitle));

        // This is set before base.Render so the button's markup is written with this click
        // handler.
        btnHelp.OnClientClick = wndIFrame1.OnClickOpenWindowClientMethod;
        base.Render(writer);
    }
}
