/*
 * Collects a user name or email, looks up the sites linked to it, and exposes the chosen site and,
 * when enabled, a password. The text-changed handler fetches matching sites and picks a path by
 * count. With no match, a placeholder goes into a hidden field. With one match, that site's name
 * goes there. With several, the drop-down is bound, optionally with extra sites from
 * RetrieveRandom, sorted by name. PreRender sets row visibility and registers script for async
 * postbacks; Render requires AssociatedUpdatePanelID.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using PrinoRen;
using PrinoRen.ExtensionMethods;

public partial class Controls_Membership_userSitePassword : UserControl
{
    /// <summary>
    /// Stored in hfSiteName when no site matches, so SiteName returns this value rather than an
    /// empty one.
    /// </summary>
    private const string FakeSiteName = "FakeSiteName";
    
    //less sites takes less time and effort for user to find the site
    public const int PercentageOfRandomSitesToAddToDropDown = 25;  
    
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    public event EventHandler<EventArgs<int>> SitesRetrieved;

    protected virtual void OnSitesRetrieved(EventArgs<int> e)
    {
        if (SitesRetrieved != null)
            SitesRetrieved(this, e);
    }

    public bool AddRandomSitesToSiteSelection { get; set; }

    private string _associatedUpdatePanelID;
    public string AssociatedUpdatePanelID
    {
        get
        {
            if (string.IsNullOrEmpty(_associatedUpdatePanelID))
                throw new InvalidOperationException("AssociatedUpdatePanelID is not defined for " + this.GetType().Name);
            else
                return _associatedUpdatePanelID;
        }
        set { _associatedUpdatePanelID = value; }
    }

    public Control ButtonToDisableDuringSiteCheck { get; set; }

    public string UserNameOrEmail
    {
        get { return txtUserNameOrEmail.Text; }
        set { txtUserNameOrEmail.Text = value; }
    }

    /// <summary>
    /// With two or more items the drop-down decides; otherwise the hidden field holds the single
    /// match or the placeholder.
    /// </summary>
    public string SiteName
    {
        get
        {
            if (ddSites.Items.Count > 1)
                return ddSites.SelectedValue;
            else
                return hfSiteName.Value;
        }
    }

    public string Password
    {
        get
        {
            // Both getter and setter throw unless IncludePassword is true, so a host must enable
            // it before touching the password.
            if (!IncludePassword)
                throw new InvalidOperationException("Control does not include password. You can explicitly enable it.");
            else
                return txtPassword.Text;
        }
        set
        {
            if (!IncludePassword)
                throw new InvalidOperationException("Control does not include password. You can explicitly enable it.");
            else
                txtPassword.Text = value;
        }
    }

    public bool IncludePassword { get; set; }

    #region UI programmability

    public DropDownList DropDownSites
    {
        get { return ddSites; }
    }

    #endregion UI programmability

    protected void Page_Load(object sender, EventArgs e)
    {
        // Reads the raw posted value by UniqueID because the text-changed handler clears and
        // rebinds the drop-down; ddSites_DataBound later restores the selection from this field.
        hfSelectedSite.Value = Request[ddSites.UniqueID];
    }

    protected void txtUserNameOrEmail_TextChanged(object sender, EventArgs e)
    {
        Collection<Site> matchingSites = SiteManager.Instance.RetrieveForUserOrEmail(txtUserNameOrEmail.Text);
        ddSites.Items.Clear();

        if (matchingSites == null || matchingSites.Count == 0)
        {
            hfSiteName.Value = FakeSiteName;
        }
        else if (matchingSites.Count == 1)
        {
            hfSiteName.Value = matchingSites[0].SiteName;
        }
        else
        {            
            if (AddRandomSitesToSiteSelection)
            {
                // Example: 10 matches give 10 × 0.25 = 2.5, truncated to 2; 3 matches give 0.75,
                // truncated to 0 and raised to 1 below, so this branch always asks for at least
                // one extra site.
                int numberOfRandomSitesToAdd = (int)(matchingSites.Count * (PercentageOfRandomSitesToAddToDropDown / 100f));
                if (numberOfRandomSitesToAdd == 0)
                    numberOfRandomSitesToAdd = 1;
                var moreSites = SiteManager.Instance.RetrieveRandom(numberOfRandomSitesToAdd, matchingSites);
                matchingSites.AddRange(moreSites);
                // Sorting by name mixes the extra sites in among the real matches.
                ddSites.DataSource = matchingSites.OrderBy(s => s.SiteName);
            }
            else
            {
                ddSites.DataSource = matchingSites;
            }

            ddSites.DataBind();
        }
               
        
        //users are not supposed to see the password anyway - so only focus if it matters            
        if (IncludePassword)
        {
            txtPassword.Focus();
        }
        
        // The count includes any added sites, since AddRange extended the same collection.
        OnSitesRetrieved(new EventArgs<int>(matchingSites == null ? 0 : matchingSites.Count));
    }

    protected void ddSites_DataBound(object sender, EventArgs e)
    {        
        if (!string.IsNullOrEmpty(hfSelectedSite.Value) && ddSites.Items.Count > 1)
        {
            // If the earlier value is no longer listed, FindByValue returns null and IndexOf gives
            // -1, which clears the selection.
            ddSites.SelectedIndex = ddSites.Items.IndexOf(ddSites.Items.FindByValue(hfSelectedSite.Value));
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        liPwd.Visible = IncludePassword;
        // With zero or one match the drop-down stays empty and its row is hidden.
        liSites.Visible = (ddSites.Items.Count > 1);

        RegisterClientScripts();
    }

    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        // The getter throws when the ID is unset, so every render fails until the host supplies
        // it.
        UpdateProgress1.AssociatedUpdatePanelID = AssociatedUpdatePanelID;
        base.Render(writer);
    }

    #region clientScripts

    private void RegisterClientScripts()
    {
        // The script disables the extra button, the password box and the site drop-down when an
        // async postback begins, and re-enables them when it ends.
        string clientScript =
            string.Format(@"function pageLoad() {{
        var manager = Sys.WebForms.PageRequestManager.getInstance();
        manager.add_beginRequest(OnBeginRequest);
        manager.add_endRequest(OnEndRequest);
    }}    
    function OnBeginRequest(sender, args) {{        
        TurnControls(true);
    }}
    function OnEndRequest(sender, args) {{
        TurnControls(false);
    }}
    function TurnControls(off) {{
        {0}
        var btnPassword = $get('{1}');
        if (btnPassword) btnPassword.disabled = off;
        var ddSites = $get('{2}');
        if (ddSites) ddSites.disabled = off;
        
    }}", ButtonToDisableDuringSiteCheck != null ? getButtonToDisableClientScriptPart(ButtonToDisableDuringSiteCheck) : string.Empty, txtPassword.ClientID, ddSites.ClientID);

        ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "userSitePasswordClientScriptKey", clientScript, true);
    }

    private string getButtonToDisableClientScriptPart(Control buttonToDisable)
    {
        if (buttonToDisable == null)
            return string.Empty;

        return string.Format(@"var btnToDisable = $get('{0}')
if (btnToDisable) btnToDisable.disabled = off;", buttonToDisable.ClientID);
    }
    #endregion
}
