/*
 * Confirms a user's account for a site and raises AccountConfirmed with the site name, user name
 * and an admin flag. On the first load it confirms without input if there is already a current
 * user or a valid root ticket. Otherwise the form checks the credentials against the membership
 * provider and requires the site to exist and not be a demo. Only then does it set the root auth
 * cookie and raise the event. panelInform is shown when any check fails or when no handler accepts
 * the user.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Controls_confirmAccount : System.Web.UI.UserControl
{
    protected zalnoRo.WebControls.TextBoxPlus txtUserName;
    protected RequiredFieldValidator rfvUserName;
    protected zalnoRo.WebControls.TextBoxPlus txtPassword;
    protected RequiredFieldValidator rfvPassword;
    protected RadComboBox txtSite;
    protected RequiredFieldValidator rfvSites;
    protected Button btnConfirm;
    protected Panel panelAsk;
    protected Panel panelInform;

    // event one can use on Page to be informed that the account has been confirmed
    public event EventHandler<UserAuthenticatedArgs> AccountConfirmed
    {
        // Handlers live in the control's Events list under one static key object that all
        // instances share.
        add { this.Events.AddHandler(_accountConfirmedEventKey, value); }
        remove { this.Events.RemoveHandler(_accountConfirmedEventKey, value); }
    }
    private static readonly object _accountConfirmedEventKey = new object();

    protected virtual void OnAccountConfirmed(UserAuthenticatedArgs e)
    {
        EventHandler<UserAuthenticatedArgs> eh =
            this.Events[_accountConfirmedEventKey] as EventHandler<UserAuthenticatedArgs>;
        // With no subscribers the event is simply not raised.
        if (eh != null) eh(this, e);
    }
    #region properties

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }
    
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion properties

    protected override void OnInit(EventArgs e)
    {
        // The panel's fields and the site combo box share the ConfirmAccountVG group, so they
        // validate apart from other groups on the page.
        PrinoRen.ControlsHelper.AssignValidationGroup(panelAsk, "ConfirmAccountVG");
        txtSite.ValidationGroup = "ConfirmAccountVG";
        
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks the event can only come from btnConfirm_Click.
        if (IsPostBack) return;
        DataBind();

        // even if not Post Back, but in case there is an authenticated user, fire the event
        string siteName, sysName;
        MediaLibrarianCore.User currentUser = SecurityHelper.GetCurrentUser();
        if (currentUser!=null)
        {
            siteName = SiteHelper.GetCurrentSiteName();
            sysName = currentUser.UserName;
            UserAuthenticatedArgs ea = new UserAuthenticatedArgs(
                siteName, sysName
                , SecurityHelper.IsCurrentUserAnAdmin()
                );
            // The early return keeps the root-ticket branch below from raising the event a second
            // time.
            this.OnAccountConfirmed(ea);
            return;
        }
        if (RootAuthentication.CurrentRequestHoldsValidTicket(out siteName, out sysName))
        {
            // The user is admin when the site owner's name matches the ticket's user name,
            // ignoring case; owner "Admin" and user "admin" give true.
            bool isAdmin = string.Compare(SecurityHelper.GetSiteOwnerName(siteName), sysName, true) == 0;
            UserAuthenticatedArgs ea = new UserAuthenticatedArgs(siteName, sysName, isAdmin);
            this.OnAccountConfirmed(ea);
        }
    }

    protected void ddConfirm_ItemsRequested(object o, RadComboBoxItemsRequestedEventArgs e)
    {
        // Fewer than two typed characters run no query, so the combo keeps its current items; "a"
        // returns here.
        if (string.IsNullOrEmpty(e.Text) || e.Text.Length < 2) return;
        // Single quotes are doubled before the text goes into the LIKE pattern, so "o'k" becomes
        // "o''k". Only sites whose IsDemo is NULL are matched.
        string sqlSearch = string.Format("(IsDemo IS NULL) AND SiteName LIKE '%{0}%'", e.Text.Replace("'", "''"));
        IList<Site> retSites = SiteManager.Instance.RetrieveSQLQuery(sqlSearch, "SiteName");
        txtSite.DataSource = retSites;
        txtSite.DataBind();
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        // The cast requires the configured provider to be MediaLibrarianMembershipProvider, whose
        // overload also takes the site name.
        bool validUser = ((MediaLibrarianMembershipProvider)System.Web.Security.Membership.Provider)
                    .ValidateUser(txtUserName.Text, txtPassword.Text, txtSite.Text);
        if (validUser)
        {
            // information site shouldn't be marked as demo.
            bool userTelnetec = authenticateSite(txtSite.Text);
            if (!userTelnetec)
            {
                panelInform.Visible = true;
                return;
            }
            string ownerName = SecurityHelper.GetSiteOwnerName(txtSite.Text);
            bool isOwner = string.Compare(ownerName, txtUserName.Text, true) == 0;
            // For the owner, the owner's stored casing is used rather than what was typed.
            string userName = isOwner ? ownerName : txtUserName.Text;
            // we set the auth cookie in order to identify by default on other sites
            RootAuthentication.SetAuthCookie(userName, txtSite.Text);
            UserAuthenticatedArgs ea = new UserAuthenticatedArgs(txtSite.Text, userName
                , isOwner
                );
            this.OnAccountConfirmed(ea);
            // A handler sets IsUserAccepted; if none accepts, panelInform is shown.
            panelInform.Visible = !ea.IsUserAccepted;
        }
        else
            panelInform.Visible = true;
    }

    private bool authenticateSite(string siteName)
    {
        if (string.IsNullOrEmpty(siteName)) return false;
        Site readSite = SiteManager.Instance.Retrieve(siteName);
        if (readSite == null) return false;
        // A null IsDemo counts as not a demo and yields true.
        return !(readSite.IsDemo ?? false);
    }
}
