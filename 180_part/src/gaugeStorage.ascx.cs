/*
 * Shows a site's storage use against its subscription quota in a gauge bar. The bound site's name
 * is the data key, and filling sets the gauge maximum to the quota in MB and its value to the
 * site's total media size in MB, rounded to a whole number. The control hides itself when the site
 * has no subscription level or no quota.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;


public partial class Controls_Subscriptions_gaugeStorage : InstanceBoundUserControl<Site, string> {
  protected ProfileCommon Profile {
    get { return (ProfileCommon)Context.Profile; }
  }

  protected ASP.global_asax ApplicationInstance {
    get { return (ASP.global_asax)Context.ApplicationInstance; }
  }

  /// <summary>
  /// Bind to control property "app.GaugeControl.Width" to get "Width" property inside GaugeControl instance
  /// </summary>
  [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
  public GaugeBar GaugeControl
  {
    get { return GaugeBar1; }
  }  

  protected override string GetDataKeyFromInstance(Site instance) {
    if (instance == null)
      return null;
    return instance.SiteName;
  }

  protected override void FillControlsFromInstance(Site instance) {
    // The control is cleared before the null check, so a null site leaves it empty without
    // changing Visible.
    ClearControl();
    if (instance == null)
      return;

    Visible = instance.SubscriptionLevelObject != null &&
      instance.SubscriptionLevelObject.QuotaInMB.HasValue;

    if (Visible) {
      GaugeBar1.Maximum = (float)instance.SubscriptionLevelObject.QuotaInMB.Value;

      var currentValue = MediaLibrarianCore.MediaManager.Instance.GetAllMediaSizeInMB(instance.SiteName);
      // Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 12.6 becomes 13
      // before the int and float casts.
      GaugeBar1.Value = (float)(int)Math.Round(currentValue);
    }
  }

  protected void Page_Load(object sender, EventArgs e) {
    
  }
}
