/*
 * Builds the contact page by fetching HTML body content from two configured URLs and adding it to
 * placeholders during page init. In the main content, a FeedbackEmail token is turned into a
 * mailto link before the content is added.
 */
using System;
using System.Web;
using MediaLibrarian.WebCode;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore.Helpers;

public class Root_Contact : BaseRootPage
{
    #region Controls

    protected PlaceHolder phLeft;
    protected PlaceHolder phContent;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the typed user profile.
    /// </summary>
    /// <value>The typed user profile.</value>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon) HttpContext.Current.Profile; }
    }

    /// <summary>
    /// Returns a typed HttpContext.Current.ApplicationInstance object.
    /// </summary>
    /// <value>Typed ApplicationInstance object.</value>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) HttpContext.Current.ApplicationInstance; }
    }

    #endregion

    #region Event Handlers

    protected override void OnInit(EventArgs e)
    {
        // The left-column content is added as fetched, with no token replacement.
        phLeft.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(DataPaths.RootContent.ContactLeftURL)));
        String strToa = TextHelper.GetBodyContentFromURL(DataPaths.RootContent.ContactContentURL);
        // Only the main content goes through token replacement.
        strToa = replaceVariables(strToa);
        phContent.Controls.Add(new LiteralControl(strToa));
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #endregion

    #region Private Functions

    private string replaceVariables(string text)
    {
        // Null or empty content is returned unchanged, so no regex runs on it.
        if (string.IsNullOrEmpty(text))
            return text;
        // The pattern allows whitespace inside the percent signs and ignores case, so "%
        // feedbackemail %" becomes <a href='mailto:X'>X</a>, where X is
        // ConfigHelper.FeedbackEmail.
        return System.Text.RegularExpressions.Regex.Replace(text, @"%\s*FeedbackEmail\s*%", string.Format("<a href='mailto:{0}'>{0}</a>", ConfigHelper.FeedbackEmail), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
    }

    #endregion
}
