/*
 * Shows a site's media usage as a gauge bar, keyed by site name: a site whose subscription level
 * sets NumberOfMedia gets that count as the bar's maximum and its current media count as the
 * value, and any other site hides the control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using System.ComponentModel;
public partial class Controls_Subscriptions_gaugeMedia : InstanceBoundUserControl<Site, string>
{
    protected override string GetDataKeyFromInstance(Site instance)
    {
        if (instance == null)
        {
            return null;
        }
        return instance.SiteName;
    }

    protected override void FillControlsFromInstance(Site instance)
    {
        // Runs before the null check, so binding a null instance still clears the control first.
        ClearControl();

        if (instance == null)
        {
            return;
        }

        // Both null checks decide visibility; for example, a NumberOfMedia of 50 with 12 media
        // stored shows 12 of 50.
        this.Visible = instance.SubscriptionLevelObject != null && instance.SubscriptionLevelObject.NumberOfMedia != null;

        if (Visible)
        {
            GaugeBar1.Maximum = instance.SubscriptionLevelObject.NumberOfMedia.Value;
            GaugeBar1.Value = MediaManager.Instance.GetNumberOfMediaForSite(instance.SiteName);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Content serialization lets the designer keep the inner bar's properties in the page markup.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public GaugeBar GaugeControl { get { return GaugeBar1; } }
}
