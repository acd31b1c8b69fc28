/*
 * Lets a user recover a forgotten password by email. The click handler gets a site name and a user
 * name or email, from the userSitePassword1 control when IsRootLevel is set and otherwise from the
 * current site and txtUserOrEmail. It looks up the user through the membership provider, fetches
 * the stored password, and mails it using a template file whose placeholders are filled in. Each
 * failure is reported through InlineMessage1, and success hides panelMain.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

public partial class Controls_Membership_retrievePassword : UserControl
{
    private bool _isRootLevel;

    public string AssociatedUpdatePanelID
    {
        get { return userSitePassword1.AssociatedUpdatePanelID; }
        set { userSitePassword1.AssociatedUpdatePanelID = value; }
    }

    /// <summary>
    /// Decides where both the site name and the user input come from, and which input control
    /// Render shows.
    /// </summary>
    public bool IsRootLevel { get { return _isRootLevel; } set { _isRootLevel = value; } }

    public string GetSiteName()
    {
        if (IsRootLevel)
            return userSitePassword1.SiteName;
        else
            return SiteHelper.GetCurrentSiteName();
    }
    public string GetUserNameOrEmail()
    {
        if (IsRootLevel)
            return userSitePassword1.UserNameOrEmail;
        else
            return txtUserOrEmail.Text;
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        // Restored on every load because the click handler, which runs after OnLoad, hides the
        // panel after a successful send.
        panelMain.Visible = true;
    }

    protected void btnRetrievePassword_Click(object sender, EventArgs e)
    {
        string siteName = GetSiteName();
        // With no site name the handler stops without showing any message.
        if (string.IsNullOrEmpty(siteName))
            return;

        string userNameOrEmail = GetUserNameOrEmail();
        MembershipUser user = ((MediaLibrarianMembershipProvider)Membership.Provider).GetUserByNameOrEmail(userNameOrEmail, siteName);
        if (user == null)
        {
            // InlineMessage1 keeps its default Type here; only the success path sets it to Info.
            InlineMessage1.Text = TH.Translate(this, "Error_UserNotFound");
            return;
        }
        string password = ((MediaLibrarianMembershipProvider)Membership.Provider).GetPasswordForUser(user.UserName, siteName);
        if (string.IsNullOrEmpty(password))
        {
            InlineMessage1.Text = TH.Translate(this, "Error_EmptyPassword");
            return;
        }

        try
        {
            emailPassword(user, password);
        }
        catch (Exception ex)
        {
            // Covers SMTP failures and the IOException thrown by getRowBody when the template is
            // missing; the exception text is appended to the translated message.
            InlineMessage1.Text = TH.Translate(this, "Error_ErrorEmailingPassword") + " " + ex.Message;
            return;
        }

        InlineMessage1.Type = InlineMessageType.Info;
        InlineMessage1.Text = TH.Translate(this, "Text_PasswordSuccessfullyRetrieved");
        panelMain.Visible = false;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Visibility is set at render time rather than on load, so an IsRootLevel value assigned
        // any time before rendering still picks the right input: the root-level control or the
        // plain text box, never both.
        phUserOrEmail.Visible = !IsRootLevel;
        userSitePassword1.Visible = !phUserOrEmail.Visible;
        base.Render(writer);
    }

    private void emailPassword(MembershipUser user, string password)
    {
        if (user == null)
            throw new ArgumentNullException("user");
        if (string.IsNullOrEmpty(password))
            throw new ArgumentException("password");

        MediaLibrarianMailMessage mail = new MediaLibrarianMailMessage();
        mail.AddTOAddresses(user.Email);
        mail.Subject = string.Format(TH.Translate(this, "Text_EmailSubject"), SiteHelper.RootSiteName);
        mail.IsBodyHtml = false;
        mail.BodyEncoding = Encoding.UTF8;
        var body = getRowBody();
        mail.Body = replaceVariables(body, user, password);
        MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();
        client.Send(mail);
    }

    private string replaceVariables(string text, MembershipUser user, string password)
    {
        // A null or empty template is returned unchanged.
        if (string.IsNullOrEmpty(text))
            return text;

        var site = new SiteHelper(GetSiteName());
        // Placeholders match case-insensitively, so %username% and %USERNAME% are both replaced.
        text = System.Text.RegularExpressions.Regex.Replace(text, "%UserName%", user.UserName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // "$" starts a substitution in a Regex replacement string, so it is doubled; a password
        // "a$1b" becomes "a$$1b", which the replacement writes out as "a$1b".
        text = System.Text.RegularExpressions.Regex.Replace(text, "%Password%", password.Replace("$", "$$"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, "%SiteName%", site.SiteName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, "%RootSiteName%", SiteHelper.RootSiteName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, "%ChangePasswordURL%", site.External_ChangePasswordURL, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        text = System.Text.RegularExpressions.Regex.Replace(text, "%HomeURL%", site.External_HomeURL, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        return text;
    }

    private string getRowBody()
    {
        // The template is read from disk on every send, so edits take effect without a restart.
        string path = Server.MapPath("~/App_Data/Email.PasswordRetrieve.txt");
        if (!System.IO.File.Exists(path))
            throw new System.IO.IOException(string.Format("Body file '{0}' for password retrieval email does not exist.", path));
        return System.IO.File.ReadAllText(path);
    }
}
