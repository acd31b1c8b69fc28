using System;
using System.Collections.Generic;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.ComponentModel;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode.Resources;

/// <summary>
/// Base page class inherited by all the pages 
/// that requires authorization for access.
/// </summary>
[System.ComponentModel.LicenseProvider(typeof(PageLicenseProvider))]
public abstract class BasePage : Page
{
    /// <summary>
    /// Key for storing AuthorizingRequest handlers in the page's shared Events list, so a page with
    /// no subscribers carries no delegate field.
    /// </summary>
    private static readonly object _authorizingRequestEventKey = new object();

    /// <summary>
    /// Called when current request is authorized.
    /// </summary>
    /// <returns>true if the page can be accessed and displayed normally; false
    /// if not (usually because the code does a redirect as a result of the authorization
    /// check).</returns>
    protected abstract bool IsCurrentRequestAuthorized();

    /// <summary>
    /// Event raised when the current request is about to be authorized
    /// (can be cancelled later if needed for subclassing purposes)
    /// </summary>
    public event EventHandler<CancelableEventArgs> AuthorizingRequest
    {
        add { Events.AddHandler(_authorizingRequestEventKey, value); }
        remove { Events.RemoveHandler(_authorizingRequestEventKey, value); }
    }

    /// <summary>
    /// Raises the AuthorizingRequest event.
    /// </summary>
    protected virtual void OnAuthorizingRequest(CancelableEventArgs e)
    {
        // Reads the combined delegate stored under the key; it is null when no handler was ever
        // added or all were removed.
        EventHandler<CancelableEventArgs> handler = Events[_authorizingRequestEventKey] as EventHandler<CancelableEventArgs>;
        if (handler != null)
            handler(this, e);
    }

    //=============================================================
    //
    // PROPERTIES
    //
    //-------------------------------------------------------------


    SiteHelper _siteHelper = null;

    /// <summary>
    /// Helper class for operations / properties related to current site / population.
    /// </summary>
    public SiteHelper SiteHelperObject
    {
        get
        {
            // Created on first use and reused for the rest of the request, so every check on this
            // page reads the same SiteObject.
            if (_siteHelper == null)
                _siteHelper = new SiteHelper();

            return _siteHelper;
        }
    }

    bool _doNotRenderFormTag = false;

    /// <summary>
    /// Setting it to true will not render form tags in page html.
    /// </summary>
    public bool DoNotRenderFormTag
    {
        get { return _doNotRenderFormTag; }
        set { _doNotRenderFormTag = value; }
    }

    string _runtimeMasterPageFile = null;

    /// <summary>
    /// Set it to file to the master page file to automatically resolve to template local
    /// and better master page for the site.
    /// </summary>
    public string RuntimeMasterPageFile
    {
        get { return _runtimeMasterPageFile; }
        set { _runtimeMasterPageFile = value; }
    }

    bool _includeScriptManager = true;

    /// <summary>
    /// Inlcluding radScriptManager allows to include various radScript controls in the displayed
    /// page as child controls and have them working -including script enabled control themes.
    /// However, it can screw up some reqular ajax control functionatlity in some cases.
    /// </summary>
    public bool IncludeScriptManager
    {
        get { return _includeScriptManager; }
        set { _includeScriptManager = value; }
    }

    bool _includeCommonJavaScript = false;

    /// <summary>
    /// Set this property to include some commonly needed JavaScript for controlling 
    /// page etc. against the same log in the login page instead of page invokation.
    /// </summary>
    public bool IncludeCommonJavaScript
    {
        get { return _includeCommonJavaScript; }
        set { _includeCommonJavaScript = value; }
    }

    bool _doNotAuthorize = false;

    /// <summary>
    /// Setting it to true bypasses authorization for this page.
    /// </summary>
    public bool DoNotAuthorize
    {
        get { return _doNotAuthorize; }
        set { _doNotAuthorize = value; }
    }

    bool _emulateIE7 = false;

    /// <summary>
    /// Simulates old mode IE7 to be used to display a compatible page to IE8-
    /// versions (but not for IE9) until styling is changed to be IE9/10
    /// compatible.
    /// </summary>
    public bool EmulateIE7
    {
        get { return _emulateIE7; }
        set { _emulateIE7 = value; }
    }

    bool _ie8Mode = true;

    /// <summary>
    /// When using EmulateIE7: If true (default), simulates IE8 mode. 
    /// If false, simulates IE9 mode (the higher emulation mode)
    /// until styling is changed to be IE9/10 compatible.
    /// </summary>
    public bool IE8Mode
    {
        get { return _ie8Mode; }
        set { _ie8Mode = value; }
    }

    bool _disableScriptCombine = false;

    /// <summary>
    /// When true, disables Rad ScriptManager script combine calls.
    /// When false, places combine calls based on syntax convensions
    /// of related functions (not recommended).
    /// </summary>
    public bool DisableScriptCombine
    {
        get { return _disableScriptCombine; }
        set { _disableScriptCombine = value; }
    }

    bool _suppressSetupSiteWizard = false;

    /// <summary>
    /// Perhaps for testing and other special circumstances, we may want to
    /// suppress setup site wizard and it's iframe registration for this page.
    /// </summary>
    public bool SuppressSetupSiteWizard
    {
        get { return _suppressSetupSiteWizard; }
        set { _suppressSetupSiteWizard = value; }
    }

    protected BasePage()
    {
        System.ComponentModel.LicenseManager.Validate(typeof(BasePage));
    }

    //=============================================================
    //
    // METHODS
    //
    //-------------------------------------------------------------

    protected override void OnPreInit(EventArgs e)
    {
        // Layout switching only happens when a page opts in by setting RuntimeMasterPageFile; it
        // must run in PreInit, the last point where MasterPageFile and Theme may be assigned.
        if (RuntimeMasterPageFile != null)
        {
            // Use site's template if any:
            string templateName = SiteHelperObject.SiteObject.TemplateName;
            // A site with no template name, null or empty, falls back to the default template.
            if (string.IsNullOrEmpty(templateName))
                templateName = TemplateHelper.DefaultTemplateName;

            string templateFile = TemplateHelper.ResolveRuntimeMasterPageFileForTemplate(RuntimeMasterPageFile, templateName);
            // If the site's template has no file for this master page, both the file and the theme
            // drop back to the default template, so layout and theme always name the same
            // template.
            if (!System.IO.File.Exists(Server.MapPath(templateFile)))
            {
                // Reset to default template (that was missing for the site)
                templateName = TemplateHelper.DefaultTemplateName;
                templateFile = TemplateHelper.ResolveRuntimeMasterPageFileForTemplate(RuntimeMasterPageFile, templateName);
            }

            MasterPageFile = templateFile;
            // The theme name is the template name with a trailing dash, e.g. template "Blue" gives
            // theme "Blue-".
            Theme = templateName + "-";
        }
        // Base PreInit runs after MasterPageFile and Theme are set.
        base.OnPreInit(e);
    }

    /// <summary>
    /// Authorizes page and does proper authorization handling.
    /// If the authorization succeed, performs other performa
    /// plumming etc.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        // The licence check comes before authorization and runs even when DoNotAuthorize is set.
        base.OnInit(e);

        // Always do site license check:
        LicenseCheck();
            
        if (!DoNotAuthorize)
            AuthorizationCheck();

    }

    protected virtual void SubscriptionCheck(SubscriptionLevel subscriptionLevel)
    {
        // Each test below returns early, so the redirects are reached only when subscriptions are
        // enabled, the site has limits and it is past its trial.
        if (ConfigHelper.Subscriptions.Enable == false)
            // Not needed
            return;

        if (SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false))
            // Site has subscription without limits:
            return;

        if (SiteHelperObject.SiteObject.IsOnSubscriptionTrailPeriod())
            return;

        string message;
        // A null level means the trial ended without a subscription. Response.Redirect(string)
        // ends the request, so the checks below never run in that case.
        if (subscriptionLevel == null)
        {
            message = String.Format(BasePages.Text_YourTrialExpired, ConfigHelper.Subscriptions.TrialPeriodInDays);
            RedirectToSubscribe(message, false, false);
        }

        // A retired level sends the user to subscribe even if its end date has not passed.
        if (subscriptionLevel.IsRetired)
        {
            message = (BasePages.Text_CurrentSubscriptionLevelDiscontinued);
            RedirectToSubscribe(message, false, true);
        }

        // Dates are compared without the time of day, so a subscription ending today stays valid
        // until the date changes.
        if (SiteHelperObject.SiteObject.SubscriptionEnds != null)
            if (SiteHelperObject.SiteObject.SubscriptionEnds.Value.Date < DateTime.Now.Date)
            {
                message = string.Format(BasePages.Text_YourSubscriptionHasExpired, subscriptionLevel.Name);
                RedirectToSubscribe(message, false, true);
            }
    }

    protected void RedirectToSubscribe(string message, bool update, bool addContact)
    {
        // The contact note ends with a closing paragraph tag, so the message is expected to sit
        // inside a paragraph. The feedback address fills its {0} placeholder.
        if (addContact)
            message += string.Format("<br/><br/>" + BasePages.Text_PleaseContactUsWithAnyQuestions + "</p>", ConfigHelper.FeedbackEmail);
        // The message is encoded before it goes into the query string, because it may hold HTML
        // and a formatted address.
        string url = string.Format("{0}?message={1}", SiteHelperObject.SubscribeURL, URLs.EncodeURLSafe(message));
        if (update)
            url += "&update=1";

        Response.Redirect(url);
    }

    /// <summary>
    /// Performs the authorization and other similar pluming functions based
    /// on the authorization.
    /// </summary>
    protected virtual void AuthorizationCheck()
    {
        // Raise the authorizing request event:
        CancelableEventArgs eventArgs = new CancelableEventArgs(false);
        // A handler that sets Cancel skips the whole check, including the login redirect and the
        // subscription handling.
        OnAuthorizingRequest(eventArgs);
        if (eventArgs.Cancel)
            return;

        // Check authorization and do redirect if needed:
        bool requestAuthorized = IsCurrentRequestAuthorized();
        // An unauthorized request is redirected to login before any subscription logic runs.
        AuthorizeRequest(requestAuthorized);
        
        if (ConfigHelper.Subscriptions.Enable)
            HandleSubscription();
    }

    protected virtual void HandleSubscription()
    {
        // Sites still in their trial period skip the free-level assignment and the validity check.
        if (SiteHelperObject.SiteObject.IsOnSubscriptionTrailPeriod())
            return;

        // Assign free subscription if possible:
        SiteManager.Instance.AssignFreeSubscriptionLevelWhenPossible(SiteHelperObject.SiteObject);

        // Check if customer has a valid subscription for the resources (except for admin account):
        bool subscriptionValid = SiteHelperObject.SiteObject.HasValidSubscription();
        // Admins are not sent to the expired page, so they can reach the site to renew it. They
        // still pass through SubscriptionCheck below.
        if (subscriptionValid == false && SecurityHelper.IsCurrentUserAnAdmin() == false)
            Response.Redirect(SiteHelperObject.SubscriptionExpiredURL);

        SubscriptionCheck(SiteHelperObject.SiteObject.SubscriptionLevelObject);
    }

    /// <summary>
    /// Authorizes the request and does authorization handling based on the 
    /// supplied parameter.
    /// </summary>
    /// <param name="requestAuthorized">True if the request is authorized, 
    /// false if not.</param>
	protected virtual void AuthorizeRequest(bool requestAuthorized)
    {
        // Only a false result leads to the login redirect; an authorized request passes through
        // unchanged.
        if (requestAuthorized) return;

        // Use configured login page redirect:
        SecurityHelper.RedirectResponseToLoginPage();
    }

    /// <summary>
    /// Checks site license and performs page response redirect if needed.
    /// </summary>
    protected virtual void LicenseCheck()
    {
        // Check for valid site license:
        if (LicenseManager.Instance.AuthorizeLicense() == false)
        {
            // The licence-expired page is chosen by current language via GetLocalizedFilePath.
            Response.Redirect(LocalizationHelper.GetLocalizedFilePath(URLs.RootLicenseExpiredURL));
        }
    }

    /// <summary>
    /// Creates seup site wizard iframe if needed.
    /// </summary>
    protected override void CreateChildControls() 
    {
        // Base controls are built first so that Form exists before the wizard window is added to
        // it.
        base.CreateChildControls();

        // Set to true to keep the setup wizard window and its startup script off this page.
        if (SuppressSetupSiteWizard)
            return;

        // Setup Wizard just needs to be done once per site, when the site is activated for the first time:
        if (SiteHelperObject.SiteObject.RunSetupSiteWizard.GetValueOrDefault(false) && SecurityHelper.IsCurrentUserAnAdmin())
        {
            // The wizard is shown only to admins, and only while the site's RunSetupSiteWizard
            // flag is set; a null flag counts as false.
            WindowUserControl setupSiteWizard = (WindowUserControl) LoadControl(URLs.Controls.WindowIFrameURL);
            // The fixed ID keeps the window's client-side name the same on every request.
            setupSiteWizard.ID = "_SetupSiteWin_";
            setupSiteWizard.URL = SiteHelperObject.ContentPages_SetupSiteURL;
            Form.Controls.Add(setupSiteWizard);
            registerSiteSetupScript(setupSiteWizard.OpenWindowMethod);
        }
    }

    private void registerSiteSetupScript(string method)
    {
        // The startup script calls this name as a function, so an empty name is rejected.
        if (String.IsNullOrEmpty(method))
            throw new ArgumentNullException("method", "Please use valid method.");

        // The g_doingSetup flag makes the wizard open only once per page load even if the script
        // is registered more than once. The one-second delay gives the page time to finish loading
        // before the window opens. {{ and }} produce literal braces in the format string.
        string script = string.Format("if (!g_doingSetup) setTimeout(function (){{{0}('" + WindowUserControl.SetupSiteWizardWindowsName + "', 'Site Setup Wizard')}}, 1000); g_doingSetup = true;", method);
        // A fixed key means the script is registered only once per page type.
        ScriptManager.RegisterStartupScript(this, Page.GetType(), "SetupSiteScript", script, true);
    }

}
