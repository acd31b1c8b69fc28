using System;
using System.Web.UI;

using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class ContentPages_SingleHelpTopic : ContentPage
{
    protected Controls_helpContent HelpContent1;

    /// <summary>
    /// Returning false keeps the site's theme off this page, so the topic is shown on its own.
    /// </summary>
    public override bool ApplySiteTheme
    {
        get
        {
            return false;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Content is bound and the title set only on first load; a postback keeps both as they
        // were.
        if (IsPostBack)
        {
            return;
        }

        //
        // Last minute binding, because the Toolbar would evaluate its buttons too early and some would not
        // appear.
        //

        HelpContent1.DataBind();

        //
        // Adjust the browser title.
        //

        HelpTopic topic = StateHelper.GetCurrentHelpTopic();

        // A null topic leaves the page's default title in place.
        if (topic != null)
        {
            // The topic might have not been loaded because a wrong topic URL was specified.

            Title = string.Format(TH.Translate(this, "Text_HelpOn"), topic.Title);
        }
    }
}
