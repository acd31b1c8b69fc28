/*
 * Reads the terms-of-service text file, fills in %token% placeholders, and shows the result in
 * litContent. If subscriptions are enabled, it inserts the trial length and lowest fee; otherwise
 * it removes the pricing section. A missing file shows an error message instead.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;
using UserControls;

public partial class Root_TOS : BaseRootPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string filePath = LocalizationHelper.GetLocalizedFilePath(Server.MapPath("~/App_Data/TermsOfService.txt"));
        if (!File.Exists(filePath))
        {
            // The message shows the virtual path rather than the resolved path that was checked.
            InlineMessage1.Text = string.Format(TH.Translate(this, "Error_CouldNotFindFile"), "~/App_Data/TermsOfService.txt");
        }
        else
        {
            string strInfoText = File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            string webSiteURL = ConfigHelper.RootSite.URL.Replace("http://", "");
            strInfoText = Regex.Replace(strInfoText, String.Format("%{0}%", TH.Translate(this, "Text_SiteURL")), webSiteURL, RegexOptions.IgnoreCase);

            if (ConfigHelper.Subscriptions.Enable)
            {
                strInfoText = Regex.Replace(strInfoText, String.Format("%{0}%", TH.Translate(this, "Text_TrialPeriodInDays")), ConfigHelper.Subscriptions.TrialPeriodInDays.ToString(), RegexOptions.IgnoreCase);
                strInfoText = Regex.Replace(strInfoText, String.Format("%{0}%", TH.Translate(this, "Text_SubscriptionFeePerPeriod")), PaymentSchemaManager.Instance.GetLeastExpensivePriceAndPeriodString());
            }
            else
            {
                // Singleline lets the greedy match span lines, so everything from the first
                // pricing marker to the last thank-you marker is replaced by that thank-you marker
                // through $2.
                Regex regEx = new Regex(string.Format("({0}.*)({1})", TH.Translate(this, "Text_Pricing"), TH.Translate(this, "Text_ThankYou")), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                strInfoText = regEx.Replace(strInfoText, "$2");
            }

            litContent.Text = ConversionHelper.Text2Html(strInfoText, true);
        }
    }
}
