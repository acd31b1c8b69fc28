/*
 * A setup wizard page that loads the current site settings into its editing controls and, when the
 * wizard finishes, writes them back. The finish handler saves the root site nodes, the root admin
 * password, several text resource files, the classifieds category and custom-field XML files, and
 * web.config, and then unloads the application domain so the new configuration is read on the next
 * request. OnInit runs on every request and decides whether a password must be entered. Page_Load
 * fills the controls only on the first GET. The other handlers change the classifieds editors
 * between postbacks, and nothing they do is stored until Finish.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

/// <summary>
/// Implementing IRequiresSessionState gives this handler read-write access to session state.
/// </summary>
public class Root_Setup_Default : BaseSetupPage, IRequiresSessionState
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected Controls_ddCulture ddLanguage;
    protected Controls_ddCultureLocalized ddCulture;
    protected UserControls.ddSiteTemplate ddSiteTemplateRoot;
    protected UserControls.ddSiteTemplate ddSiteTemplateSites;
    protected Root_Admin_Controls_listConfigValues listConfigValuesMainSiteBasic;
    protected Root_Admin_Controls_passwordRootAdmin PasswordRootAdmin1;
    protected WizardStep stepMainSiteAdminPassword;
    protected Root_Setup_Controls_editRootSiteNodes EditRootSiteNodes1;
    protected WizardStep stepMainSiteTabs;
    protected Root_Admin_Controls_listConfigValues listConfigValuesOnOff;
    protected Root_Admin_Controls_listConfigValues listConfigValuesComponents;
    protected Root_Admin_Controls_listConfigValues listConfigValuesEmails;
    protected Root_Admin_Controls_listConfigValues listConfigValuesSmtp;
    protected Root_Setup_Controls_editTextFile editMetaTags;
    protected Root_Setup_Controls_editTextFile editLogoSubtitle;
    protected Root_Setup_Controls_editTextFile editHomePageTitle;
    protected Root_Setup_Controls_editTextFile editCreateYourSiteButton;
    protected Root_Setup_Controls_editTextFile editTryLiveDemoButton;
    protected WizardStep stepHomePage;
    protected Root_Setup_Controls_ddClassifiedCategories ddClassifiedCategories1;
    protected Root_Setup_Controls_editXml editXmlClassifieds;
    protected UpdatePanel updpanelClassifieds;
    protected WizardStep stepClassifiedsCategories;
    protected Button btnClassifiedsCustomFieldsPopulate;
    protected Button btnClassfiedsCustomFieldsClear;
    protected Root_Setup_Controls_editCustomFields editClassifiedsCustomFields1;
    protected UpdatePanel updpanelClassifiedsCustomFields;
    protected WizardStep stepClassifiedsCustomFields;
    protected Root_Setup_Controls_uploadFavicon UploadFavicon1;
    protected WizardStep stepFavIcon;
    protected Wizard Wizard1;

    /// <summary>
    /// Hides the base Master property with a typed cast, so the page must use the
    /// RootSetupTemplate1Column master page; any other master makes this getter throw
    /// InvalidCastException.
    /// </summary>
    public MasterPages.RootSetupTemplate1Column Master
    {
        get
        {
            return (MasterPages.RootSetupTemplate1Column)base.Master;
        }
    }

    protected string RootAdminUserName { get { return RootAdminAuthentication.GetRootAdminUserName(); } }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // A password must be entered only when the current request is not already authorized as
        // root admin.
        PasswordRootAdmin1.IsRequired = !RootAdminAuthentication.AuthorizeRequest();

        // This runs on every request, so the admin-invocation mark is already set before the
        // finish handler reads it through WasSetupInvokedFromAdmin.
        if (SetupHelper.QueryStringSaysSetupWasInvokedFromAdmin())
        {
            SetupHelper.MarkSetupAsInvokedFromAdmin();
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks the controls keep what the user entered; rebinding from stored values here
        // would overwrite those edits.
        if (IsPostBack) { return; }
        InitValues();
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        ClientScriptHelper.RegisterJQuery142Include(Page);
        ClientScriptHelper.RegisterJQueryCornerInclude(Page);
        ClientScriptHelper.RegisterJQueryDPasswordInclude(Page);
        // Evaluated at pre-render, after the click handlers, so the Clear button's visibility
        // reflects a Populate or Clear done in the same postback.
        btnClassfiedsCustomFieldsClear.Visible = editClassifiedsCustomFields1.HasData();
    }

    private void InitValues()
    {
        // The language dropdown is preset from configuration only when no UI culture is held in
        // state; otherwise it keeps its own selection.
        if (string.IsNullOrEmpty(StateHelper.GetCurrentUICulture()))
            ddLanguage.SelectedUICulture = ConfigHelper.GetUICulture();
        ddCulture.SelectedCultureName = ConfigHelper.GetCulture();
        ddSiteTemplateRoot.SelectedValue = ConfigHelper.RootSite.Template;
        ddSiteTemplateSites.SelectedValue = ConfigHelper.DefaultTemplate;
        editLogoSubtitle.DataSourceFilePath = RootDataResourceHelper.GetResourcePhysicalFilePath("AllPages.LogoSubtitle.txt");
        editLogoSubtitle.DataBind();
        editMetaTags.DataSourceFilePath = RootDataResourceHelper.GetResourcePhysicalFilePath("AllPages.MetaTags.txt");
        editMetaTags.DataBind();
        editHomePageTitle.DataSourceFilePath = RootDataResourceHelper.GetResourcePhysicalFilePath("HomePage.Title.txt");
        editHomePageTitle.DataBind();
        editCreateYourSiteButton.DataSourceFilePath = RootDataResourceHelper.GetResourcePhysicalFilePath("HomePage.btnReserveSite.Text.txt");
        editCreateYourSiteButton.DataBind();
        editTryLiveDemoButton.DataSourceFilePath = RootDataResourceHelper.GetResourcePhysicalFilePath("HomePage.btnTryLiveDemo.Text.txt");
        editTryLiveDemoButton.DataBind();

        // The editor starts on the live categories file; the finish handler always writes the
        // editor's XML back to this same path, even after another source file was chosen.
        editXmlClassifieds.DataSourceXmlFilePath = ClassifiedsRuntimeManager.Instance.CategoryManager.XmlFilePath;
        editXmlClassifieds.DataSourceXsltFilePath = SetupHelper.ClassifiedCategoriesXsltFilePath;
        editXmlClassifieds.DataBind();

        editClassifiedsCustomFields1.DataSource = ClassifiedsRuntimeManager.Instance.CustomFieldManager.RetrieveAll();
        editClassifiedsCustomFields1.DataBind();

        EditRootSiteNodes1.DataSource = GetRootSiteMapNodes();
        EditRootSiteNodes1.DataBind();
    }

    private List<SiteMapNode> GetRootSiteMapNodes()
    {
        // Only direct children of the site map root are returned, because GetChildrenNodes does
        // not recurse.
        return GetChildrenNodes(SiteMap.RootNode, NodeQualifies);
    }

    private List<SiteMapNode> GetChildrenNodes(SiteMapNode rootNode, Func<SiteMapNode, bool> filter)
    {
        var childrenNodes = new List<SiteMapNode>();
        // Asks the provider for the node's immediate children and keeps each one the filter
        // accepts, in provider order.
        foreach (SiteMapNode node in SiteMap.Provider.GetChildNodes(rootNode))
        {
            if (filter(node))
            {
                childrenNodes.Add(node);
            }
        }
        return childrenNodes;
    }

    private bool NodeQualifies(SiteMapNode node)
    {
        if (node == null) { return false; }
        // The comparison ignores case, so "TRUE" also hides a node; a node without the attribute
        // gives null, which differs from "true", so the node is kept.
        return String.Compare(node["notVisible"], "true", true) != 0;
    }


    protected void Wizard1_ActiveStepChanged(object sender, EventArgs e)
    {

        int index = Wizard1.ActiveStepIndex;
        int htmlTextStep = Wizard1.WizardSteps.IndexOf(stepHomePage);


    }
    protected void Wizard1_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {
        // The new password is stored before the re-authentication further down, which checks the
        // entered text against the saved value.
        EditRootSiteNodes1.Save();
        PasswordRootAdmin1.SaveNewPassword();

        // save html files
        editLogoSubtitle.SaveFile();
        editMetaTags.SaveFile();
        editHomePageTitle.SaveFile();
        editCreateYourSiteButton.SaveFile();
        editTryLiveDemoButton.SaveFile();

        // save classifieds categories
        string filePath = ClassifiedsRuntimeManager.Instance.CategoryManager.XmlFilePath;
        // Clearing the read-only attribute first stops File.WriteAllText from failing on a
        // read-only file.
        FileUtils.RemoveReadOnlyFileAttribute(filePath);
        File.WriteAllText(filePath, editXmlClassifieds.GetXml(), Encoding.UTF8);

        // save classifieds custom fields
        filePath = ClassifiedsRuntimeManager.Instance.CustomFieldManager.XmlFilePath;
        FileUtils.RemoveReadOnlyFileAttribute(filePath);
        File.WriteAllText(filePath, editClassifiedsCustomFields1.GetXml(), Encoding.UTF8);

        //  prepare save for web.config changes
        Configuration configuration = WebConfigurationManager.OpenWebConfiguration("~");
        // The globalization section is edited in memory; nothing reaches disk until
        // configuration.Save().
        GlobalizationSection globalizationSection = (GlobalizationSection)configuration.GetSection("system.web/globalization");
        globalizationSection.UICulture = ddLanguage.SelectedUICulture;
        globalizationSection.Culture = ddCulture.SelectedCultureName;

        // When no culture is selected, the current thread culture's name is used. For example, an
        // empty selection on a thread running "de-DE" derives the currency and country from
        // "de-DE".
        string culture = !string.IsNullOrEmpty(ddCulture.SelectedCultureName) ?
                ddCulture.SelectedCultureName : CultureInfo.CurrentCulture.Name;
        // Settings[key] returns null for a key that is absent, so each key named here and by the
        // config lists must already exist in appSettings.
        configuration.AppSettings.Settings["MediaLibrarian.DefaultCurrency"].Value = LocalizationHelper.GetSupportedCurrencyFromCulture(culture).ToString();
        configuration.AppSettings.Settings["MediaLibrarian.DefaultCountry"].Value = LocalizationHelper.GetEnglishCountryNameFromCulture(culture);
        configuration.AppSettings.Settings["MediaLibrarian.RootSite.Template"].Value = ddSiteTemplateRoot.SelectedValue;
        configuration.AppSettings.Settings["MediaLibrarian.DefaultTemplate"].Value = ddSiteTemplateSites.SelectedValue;

        // save all user controls web.config related settings
        Dictionary<string, string> settings = listConfigValuesMainSiteBasic.GetData();
        // The lists are applied in this order, so when two lists carry the same key, the later
        // list's value is the one saved.
        foreach (var setting in settings)
        {
            configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
        }
        settings = listConfigValuesOnOff.GetData();
        foreach (var setting in settings)
        {
            configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
        }
        settings = listConfigValuesComponents.GetData();
        foreach (var setting in settings)
        {
            configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
        }
        settings = listConfigValuesEmails.GetData();
        foreach (var setting in settings)
        {
            configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
        }
        settings = listConfigValuesSmtp.GetData();
        foreach (var setting in settings)
        {
            configuration.AppSettings.Settings[setting.Key].Value = setting.Value;
        }
        // Records that setup has completed; it is written in the same Save call as the rest of the
        // settings.
        configuration.AppSettings.Settings["MediaLibrarian.SetupRun"].Value = "true";

        // Writes every web.config change at once; any failure before this point leaves web.config
        // as it was, while the files saved above stay changed.
        configuration.Save();

        // The favicon is saved only when a file was uploaded in this wizard run.
        if (UploadFavicon1.IsIconUploaded) { UploadFavicon1.SaveFavIcon(); }

        InlineMessage1.Text = TH.Translate("CommonStrings", "SettingsSavedSuccessfully");

        string password = PasswordRootAdmin1.PasswordTextBox.Text;
        string description;
        // With a new password entered, the session is authenticated again against the stored
        // password; any result other than "Success" is appended to the saved-settings message.
        if (!string.IsNullOrEmpty(password))
        {
            // after save admin pwd has to be stored as per web.config (not in pwd box)
            RootAdminAuthentication.Authenticate(RootAdminUserName, PasswordRootAdmin1.PasswordTextBox.Text, out description);
            if (description != "Success")
            {
                InlineMessage1.Text += " " + TH.Translate(this, "Text_AuthenticationResults") + " " + description;
            }
        }

        // if this page was not called from admin area
        if (!SetupHelper.WasSetupInvokedFromAdmin())
        {
            // When setup was not opened from the admin area, the navigate-away control is shown
            // and the master page is told not to change its visibility.
            Master.NavigateAwayControl.Visible = true;
            Master.SuppressNavigateAwayControlVisibilityChange = true;
        }

        // force reset of the app domain
        HttpRuntime.UnloadAppDomain();
    }

    /// <summary>
    /// showing XML of categories for selected site template
    /// </summary>
    protected void ddClassifiedCategories1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // An empty selection leaves the editor on the file it already shows.
        if (string.IsNullOrEmpty(ddClassifiedCategories1.SelectedValue)) { return; }
        editXmlClassifieds.DataSourceXmlFilePath = ddClassifiedCategories1.SelectedValue;
        editXmlClassifieds.DataBind();
    }
    
    protected void btnClassifiedsCustomFieldsPopulate_Click(object sender, EventArgs e)
    {
        // Loads the custom fields from the setup defaults file into the editor, replacing what it
        // showed; the live file changes only when Finish writes the editor's XML.
        var customFieldManager = ClassifiedCustomFieldManager.Create(SetupHelper.ClassifiedCustomFieldsFullFilePath);
        editClassifiedsCustomFields1.DataSource = customFieldManager.RetrieveAll();
        editClassifiedsCustomFields1.DataBind();
    }

    protected void btnClassfiedsCustomFieldsClear_Click(object sender, EventArgs e)
    {
        // Empties the editor, so a later Finish writes that empty XML over the live custom-fields
        // file.
        editClassifiedsCustomFields1.ClearControl();
    }

    protected void listConfigValuesComponents_ItemDataBound(object sender, MediaLibrarian.WebCode.ConfigItemBoundArgs e)
    {
    }

}
