/*
 * Shows the current user's profile by binding that user to the view control, but only when a user
 * exists and the profile is neither private nor default; it also reads an email-display flag from
 * a secured query parameter and opts out of the site theme.
 */
using System;
using System.Web.SessionState;
using MediaLibrarian.WebCode;


public partial class ContentPages_User : ContentPage, IRequiresSessionState {
    #pragma warning disable 1591

    public ContentPages_User() {
    }

    protected bool ShowEmail {
        get {
            var parameter = StateHelper.GetSecuredQueryParameter<bool>("seml", base.SiteHelperObject.SiteName);
            // Defaults to false when the "seml" parameter is absent; otherwise the decrypted
            // boolean decides.
            return parameter != null && parameter.DecryptedValue;
        }
    }
    
    public override bool ApplySiteTheme {
        get {
            return false;
        }
    }
    
    protected void Page_Load(object sender, global::System.EventArgs e) {
        var user = StateHelper.GetCurrentUser();
        // Missing users and private or default profiles are never bound, so the view stays empty.
        if (user != null && !user.IsPrivateOrDefault)
        {
            viewUser1.DataSource = StateHelper.GetCurrentUser();
            viewUser1.DataBind();
        }
        
    }
    
    #pragma warning restore 1591
}
