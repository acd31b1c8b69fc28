#pragma warning disable 1591

using System;
using System.Text;
using System.Web.Security;
using MediaLibrarian.WebCode;

/// <summary>
/// Controls_contactOwner class.
/// </summary>
public class Controls_contactOwner : System.Web.UI.UserControl {
    
    /// <summary>
    /// ConfirmAccount1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected Controls_confirmAccount ConfirmAccount1;
    
    /// <summary>
    /// ViewNotAuthorized control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.View ViewNotAuthorized;
    
    /// <summary>
    /// txtFrom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::UserControls.Controls_txtEmail txtFrom;
    
    /// <summary>
    /// litMemberOfTheSite control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.Literal litMemberOfTheSite;
    
    /// <summary>
    /// hfAuthenticatedSiteName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.HiddenField hfAuthenticatedSiteName;
    
    /// <summary>
    /// btnLogOut control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.LinkButton btnLogOut;
    
    /// <summary>
    /// txtSubject control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::zalnoRo.WebControls.TextBoxPlus txtSubject;
    
    /// <summary>
    /// rfvSubject control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvSubject;
    
    /// <summary>
    /// txtBody control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::zalnoRo.WebControls.TextBoxPlus txtBody;
    
    /// <summary>
    /// rfvBody control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvBody;
    
    /// <summary>
    /// btnSendMessage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.Button btnSendMessage;
    
    /// <summary>
    /// ViewContact control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.View ViewContact;
    
    /// <summary>
    /// litYourMessageHasBeenSent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.Literal litYourMessageHasBeenSent;
    
    /// <summary>
    /// ViewMessageSent control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.View ViewMessageSent;
    
    /// <summary>
    /// MultiView1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected System.Web.UI.WebControls.MultiView MultiView1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    /// <remarks>
    /// Auto-generated property.
    /// </remarks>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public bool AcceptRegularUsers {
        get {
            PrinoRen.Cryptography.Symmetric crypto = new PrinoRen.Cryptography.Symmetric();
            try {
                string encrypted = Request.QueryString["arl"];
                if (string.IsNullOrEmpty(encrypted)) {
                    return false;
                }
                string decrypted = crypto.DecryptURLSafe(encrypted);
                bool accept = false;
                bool.TryParse(decrypted, out accept);
                return accept;
            } catch {
                return false;
            }
        }
    }
    
    protected void Page_Load(object sender, EventArgs ext) {
    }
    
    protected void ConfirmAccount1_AccountConfirmed(object sender, UserAuthenticatedArgs e) {
        bool accepted = AcceptRegularUsers || e.IsSiteOwner;
        e.IsUserAccepted = accepted;
        if (accepted) {
            MediaLibrarianCore.User user = ((MediaLibrarianCore.MediaLibrarianMembershipProvider)Membership.Provider).GetUser(e.UserName, e.SiteName);
            if (user == null) {
                throw new InvalidOperationException(string.Format("Accepted user could not be found. User: {0}. Site: {1}", e.UserName, e.SiteName));
            }
            txtFrom.Text = user.Email;
            litMemberOfTheSite.Text = string.Format(MediaLibrarianCore.TH.Translate(this, "Text_MemberOfTheSite"), e.SiteName);
            hfAuthenticatedSiteName.Value = e.SiteName;
            ViewState["AuthenticatedSiteName"] = e.SiteName;
            MediaLibrarianCore.Classified classified = StateHelper.GetCurrentClassified();
            if (classified != null) {
                txtSubject.Text = MediaLibrarianCore.TH.Translate(this, "Text_Re") + " " + classified.Title;
            }
            MultiView1.SetActiveView(ViewContact);
        }
    }
    
    protected void btnSendMessage_Click(object sender, EventArgs e) {
        string siteName = MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName();
        if (string.IsNullOrEmpty(siteName)) {
            throw new InvalidOperationException("Invalid siteName while sending message to site owner.");
        }
        MediaLibrarianCore.Mail.MediaLibrarianMailMessage message = new MediaLibrarianCore.Mail.MediaLibrarianMailMessage();
        string from = MediaLibrarianCore.Helpers.ConfigHelper.SendUserMessagesFromSmtpSetting ? MediaLibrarianCore.Helpers.ConfigHelper.Smtp.From : txtFrom.Text;
        message.From = new System.Net.Mail.MailAddress(from);
        string to = getTo(siteName);
        message.AddTOAddresses(to);
        message.Subject = txtSubject.Text;
        message.IsBodyHtml = false;
        message.BodyEncoding = Encoding.UTF8;
        message.Body = buildBody(ViewState["AuthenticatedSiteName"] as string, siteName, txtFrom.Text);
        MediaLibrarianCore.Mail.MediaLibrarianSmtpClient client = new MediaLibrarianCore.Mail.MediaLibrarianSmtpClient();
        client.Send(message);
        litYourMessageHasBeenSent.Text = string.Format(MediaLibrarianCore.TH.Translate(this, "Text_YourMessageHasBeenSent"), siteName);
        MultiView1.SetActiveView(ViewMessageSent);
    }
    
    private string getTo(string siteName) {
        MediaLibrarianCore.User owner = SecurityHelper.GetSiteOwner(siteName);
        if (owner == null) {
            throw new InvalidOperationException(string.Format("Could not retrieve the owner of the site '{0}' while sending message to him", siteName));
        }
        string email = owner.Email;
        if (string.IsNullOrEmpty(email)) {
            throw new InvalidOperationException(string.Format("Owner {0} of the site {1} has invalid email address while sending message to him", owner, siteName));
        }
        return email;
    }
    
    private string buildBody(string authenticatedSiteName, string currentSiteName, string emailGiven) {
        StringBuilder body = new StringBuilder();
        body.AppendFormat("{0} {1}", MediaLibrarianCore.TH.Translate(this, "Text_MessageSentOn"), MediaLibrarianCore.Helpers.ConfigHelper.RootSite.URL);
        body.AppendFormat("{0}{1} {2}", Environment.NewLine, MediaLibrarianCore.TH.Translate(this, "Text_Site"), currentSiteName);
        if (!string.IsNullOrEmpty(authenticatedSiteName)) {
            body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, MediaLibrarianCore.TH.Translate(this, "Text_FromTheOwnerOfSite"), authenticatedSiteName);
        }
        if (!string.IsNullOrEmpty(emailGiven)) {
            body.AppendFormat("{0}{1} '{2}'", Environment.NewLine, MediaLibrarianCore.TH.Translate(this, "Text_WhoGaveFollowingEmail"), emailGiven);
        }
        body.AppendFormat("{0}----------------", Environment.NewLine);
        body.AppendFormat("{0}{1}", Environment.NewLine, txtBody.Text);
        return body.ToString();
    }
    
    protected void btnLogOut_Click(object sender, EventArgs e) {
        RootAuthentication.SignOut();
    }
}
