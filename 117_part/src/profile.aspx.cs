/*
 * Lets a signed-in user edit their own account and shows subscription details when subscriptions
 * are enabled. The subscription fieldset is hidden at pre-render unless the user is also an admin.
 */
using System;
using MediaLibrarianCore;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public partial class ProfilePage : BasePage {
    protected void Page_Load(object sender, EventArgs e) {
    	// Binding only on first load keeps posted edits from being overwritten before the save
    	// handler runs.
    	if (!IsPostBack) {
            editUser1.DataSource = SecurityHelper.GetCurrentUser();
            editUser1.DataBind();
        }
        if (ConfigHelper.Subscriptions.Enable) {
            currentSubscriptionInfo1.DataSource=SiteHelperObject.SiteObject;
            currentSubscriptionInfo1.DataBind();
        }
    }
    protected void btnSaveChanges_Click(object sender, EventArgs e) {
        // Saving is skipped if any validator on the page failed.
        if (Page.IsValid) {
            editUser1.SaveCurrentObject();
            InlineMessage1.Text = TH.Translate(this,"Text_ChangesSaved");
        }
    }

    protected override void OnPreRender(EventArgs e) {
        base.OnPreRender(e);       
        fsSubscriptionInfo.Visible = ConfigHelper.Subscriptions.Enable && SecurityHelper.IsCurrentUserAnAdmin();
    }
    protected override bool IsCurrentRequestAuthorized() {
        // Any authenticated user may open the page; no admin role is required.
        return SecurityHelper.IsCurrentRequestAuthenticated();
    }
}
