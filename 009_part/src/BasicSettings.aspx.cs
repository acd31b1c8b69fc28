/*
 * Shows and edits the subscription settings (enabled flag, trial period in days, PayPal business
 * email) kept in Web.config appSettings. A first load fills the controls from ConfigHelper and
 * renders PayPal IPN setup help for the stored email. Saving writes the three keys, saves
 * Web.config, unloads the app domain so the new values are read, then refreshes that help and
 * shows a translated result message.
 */
using System;
using System.Web.Configuration;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Root_Admin_Subscriptions_BasicSettings : BaseRootAdminPage
{
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon) Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    protected void Page_Load(Object sender, EventArgs e)
    {
        // Returning on postback keeps the user's edits from being overwritten by stored values
        // before btnSave_Click reads them.
        if (IsPostBack) return;

        cbEnabled.EditorValue = ConfigHelper.Subscriptions.Enable;
        txtTrialPeriodInDays.Text = ConfigHelper.Subscriptions.TrialPeriodInDays.ToString();
        txtEmail1.Text = ConfigHelper.PayPal.BusinessEmail;

        litHowToSetIPN.Text = SubscriptionsRuntimeManager.Instance.GetSetupPayPalIPNPageContent(txtEmail1.Text);
    }



    protected void btnSave_Click(Object sender, EventArgs e)
    {
        // The required and range validators on the trial period must pass, or nothing is written.
        if (!Page.IsValid) return;

        try
        {
            // Open App's Web.Config file for updating.
            var cfa = WebConfigurationManager.OpenWebConfiguration("~");

            // The indexer yields null for an absent key, so a missing entry throws and the catch
            // shows it as an error.
            cfa.AppSettings.Settings["MediaLibrarian.Subscriptions.Enable"].Value = getEnableValue();
            cfa.AppSettings.Settings["MediaLibrarian.Subscriptions.TrialPeriodInDays"].Value = txtTrialPeriodInDays.Text;

            cfa.AppSettings.Settings["MediaLibrarian.PayPal.BusinessEmail"].Value = txtEmail1.Text;
            
            cfa.Save();
            // Got to unload the app to let changes made to Web.Config to be effective.
            System.Web.HttpRuntime.UnloadAppDomain();

            

            litHowToSetIPN.Text = SubscriptionsRuntimeManager.Instance.GetSetupPayPalIPNPageContent(txtEmail1.Text);

            InlineMessage1.Text = TH.Translate("CommonStrings", "SettingsSavedSuccessfully");
        }
        catch (Exception ex)
        {
            InlineMessage1.Text = TH.Translate(this, "Error_SavingSettings") + " " + ex.Message;
        }
    }

    

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
    }

    private String getEnableValue()
    {
        return cbEnabled.EditorValue.ToString().ToLower();
    }

}
