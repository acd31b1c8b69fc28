/*
 * Shows a site's subscription status in a user control bound to a Site instance, keyed by its
 * SiteName. FillControlsFromInstance reads the site's subscription level and end date, fills the
 * labels, and shows or hides the subscribe, upgrade and cancel links and the payment history
 * block. getAccessLevelDescription supplies the access text.
 */
using System;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Controls_Subscriptions_currentSubscriptionInfo : InstanceBoundUserControl<MediaLibrarianCore.Site, string>
{
    protected System.Web.UI.WebControls.Label labSubscriptionLevel;
    protected System.Web.UI.WebControls.Literal litAccessLevel;
    protected System.Web.UI.WebControls.Literal litFree;
    protected System.Web.UI.WebControls.HyperLink hlUpgrade;
    protected System.Web.UI.WebControls.HyperLink hlCancel;
    protected System.Web.UI.WebControls.HyperLink hlSubscribe;
    protected System.Web.UI.WebControls.Literal litSubscriptionEnds;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liSubscriptionEnds;
    protected Controls_Subscriptions_listTransactions listTransactions1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divPaymentHistory;

    /// <summary>
    /// A null instance gives a null key; otherwise the site name is the key.
    /// </summary>
    protected override string GetDataKeyFromInstance(MediaLibrarianCore.Site instance)
    {
        if (instance == null)
        {
            return null;
        }
        return instance.SiteName;
    }

    protected override void FillControlsFromInstance(MediaLibrarianCore.Site instance)
    {
        // Called before the null check, so it runs even when no instance is given.
        ClearControl();
        if (instance == null)
        {
            return;
        }

        SubscriptionLevel subscriptionLevel = instance.SubscriptionLevelObject;
        labSubscriptionLevel.Text = subscriptionLevel == null ? TH.Translate(this, "Text_NotSubscribed") : subscriptionLevel.Name;
        litSubscriptionEnds.Text = instance.SubscriptionEnds.HasValue ? instance.SubscriptionEnds.Value.ToShortDateString() : TH.Translate(this, "Text_NotKnown");
        // The end-date item shows only for a valid subscription that ends; for a never-ending one
        // it is hidden, although the date text is still filled.
        liSubscriptionEnds.Visible = instance.HasValidSubscription() && !instance.HasValidSubscriptionThatNeverEnds();

        // Cancel is offered only for a paid level. It opens PayPal's subscription lookup for the
        // business email, on the sandbox or live host as configured.
        hlCancel.Visible = subscriptionLevel != null && !subscriptionLevel.IsFreeOrDefault;
        string payPalUrl = ConfigHelper.PayPal.UseSandbox ? ConfigHelper.PayPal.SandboxUrl : ConfigHelper.PayPal.RegularUrl;
        hlCancel.NavigateUrl = string.Format("{0}?cmd=_subscr-find&alias={1}", payPalUrl, Server.UrlEncode(ConfigHelper.PayPal.BusinessEmail));

        hlUpgrade.Visible = instance.IsEligibleForExistingSubscriptionUpgrade();
        hlUpgrade.NavigateUrl = SiteHelperObject.SubscribeURL + "?upd=1&notreq=1";

        // Subscribe shows only when the site has no level, so it never appears together with
        // Cancel.
        hlSubscribe.Visible = subscriptionLevel == null;
        hlSubscribe.NavigateUrl = SiteHelperObject.SubscribeURL;

        litAccessLevel.Text = getAccessLevelDescription(subscriptionLevel);
        litFree.Text = "(" + TH.Translate("CommonStrings", "Free") + ")";
        litFree.Visible = subscriptionLevel != null && subscriptionLevel.IsFreeOrDefault;

        divPaymentHistory.Visible = SubscriptionTransactionManager.Instance.GetNumberSubscriptionTransactions(instance.SiteName) > 0;
    }

    private string getAccessLevelDescription(SubscriptionLevel subscriptionLevel)
    {
        // This flag is read from SiteHelperObject.SiteObject, not from the passed instance. A null
        // flag counts as false, and a true flag takes precedence over GivesAccessToAll.
        if (SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false))
        {
            return TH.Translate(this, "Text_NoLimits");
        }
        if (subscriptionLevel != null && subscriptionLevel.GivesAccessToAll)
        {
            return TH.Translate(this, "Text_GivesAccessToAllFeatures");
        }
        return string.Empty;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
