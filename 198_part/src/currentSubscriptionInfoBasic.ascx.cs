/*
 * Shows a Site's subscription level and end date, filling the labels from the bound instance keyed
 * by its site name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;


public partial class Controls_Subscriptions_currentSubscriptionInfoBasic : InstanceBoundUserControl<Site, string>
{
    protected override string GetDataKeyFromInstance(Site instance)
    {
        if (instance == null) return null;
        else return instance.SiteName;
    }

    protected override void FillControlsFromInstance(Site instance)
    {
        // Clearing first means a null instance leaves the controls empty rather than showing the
        // previous site's values.
        ClearControl();

        if (instance == null) return;

        var level = instance.SubscriptionLevelObject;
        // A site with no level object shows translated "not subscribed" text instead of a name.
        labSubscriptionLevel.Text = level == null ? TH.Translate(this, "Text_NotSubscribed") : level.Name;

        litSubscriptionEnds.Text = 
            instance.SubscriptionEnds.HasValue ?
                instance.SubscriptionEnds.Value.ToShortDateString()
                : TH.Translate(this, "Text_NotKnown");
        // The end-date item shows only for a valid subscription that has an end date.
        liSubscriptionEnds.Visible = instance.HasValidSubscription() && !instance.HasValidSubscriptionThatNeverEnds();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
