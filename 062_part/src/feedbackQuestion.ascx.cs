/*
 * Lets a visitor email a question to the configured help address. Clicking the ask button builds a
 * plain-text message from the root site, current site, signed-in user details, the typed email and
 * the question, sends it over SMTP, then hides the main panel. Pre-render shows the confirmation
 * panel whenever the main panel is hidden.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using System.Net.Mail;
using MediaLibrarianCore.Mail;
using System.Text;
using System.Web.Security;

public partial class Controls_feedbackQuestion : BacklinkPresentUserControl
{
	protected void Page_Load( object sender, EventArgs e )
	{
	}

	protected void btnAsk_Click( object sender, EventArgs e )
	{
        EmailQuestion();
        // Runs only if sending did not throw; the hidden main panel is what makes OnPreRender show
        // the confirmation.
        panelMain.Visible = false;
	}

	private void EmailQuestion()
	{
		MediaLibrarianMailMessage msg = new MediaLibrarianMailMessage();
        // When the setting is off, the typed address becomes the sender, so an empty or malformed
        // entry makes the MailAddress constructor throw before the panel is hidden.
        string senderEmail = ConfigHelper.SendUserMessagesFromSmtpSetting ? ConfigHelper.Smtp.From : txtEmail.Text;
        msg.From = new MailAddress( senderEmail );
        msg.AddTOAddresses( ConfigHelper.Contact.HelpEmail );
		msg.Subject = TH.Translate(this, "Text_QuestionFromUser");
		msg.IsBodyHtml = false;
		msg.Body = buildBody();

		MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();
		client.Send( msg );
	}

	private string buildBody()
	{
        string siteName = SiteHelper.GetCurrentSiteName();
        MediaLibrarianCore.User userObject = SecurityHelper.GetCurrentUser();
        // With no signed-in user both values are empty, so their lines are skipped below.
        string userLogin = userObject != null ? userObject.UserName : string.Empty;
        string userEmail = userObject != null ? userObject.Email : string.Empty;
        
		StringBuilder body = new StringBuilder();

        body.AppendFormat("{0} '{1}'", TH.Translate(this, "Text_RootSiteURL"), ConfigHelper.RootSite.URL);
        body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, TH.Translate(this, "Text_RootSiteName"), ConfigHelper.RootSite.Name);
        if (!string.IsNullOrEmpty(siteName))
        {
            body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, TH.Translate(this, "Text_Site"), siteName);
        }
        if (!string.IsNullOrEmpty(userLogin))
        {
            body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, TH.Translate(this, "Text_UserName"), userLogin);
        }
        if (!string.IsNullOrEmpty(userEmail))
        {
            body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, TH.Translate(this, "Text_Email"), userEmail);
        }
        // The typed address is always written, even when empty, next to the account email.
        body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, TH.Translate(this, "Text_GivenEmail"), txtEmail.Text);
        body.AppendFormat("{0}----------------", Environment.NewLine);
        body.AppendFormat("{0}{1}", Environment.NewLine, txtQuestion.Text);
            
		return body.ToString();
	}	

    protected override void OnPreRender( EventArgs e )
    {
        base.OnPreRender( e );

        // Pre-render follows click handling, so the confirmation appears in the same response as
        // the send.
        panelConfirm.Visible = !panelMain.Visible;
    }
}
