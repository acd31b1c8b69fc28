/*
 * Shows a widget for the current site: an iframe loads the top-rated page, and a time-period
 * drop-down reloads that frame on the client. All of the wiring happens in OnPreRender, after the
 * base pre-render has run. It sets the heading text, the frame height, the frame URL and the
 * script hooks for the progress image and the drop-down.
 */
using System;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
public class WebParts_TopRatedMedia : FrameLoadedWidgetWithTimeFrameUserControl
{    
    #region Fields

    protected Literal litTopRated;
    protected Controls_ddContextTimePeriod ddTopRatedTimePeriod1;
    protected HtmlImage imgProgressTopRated;
    protected HtmlGenericControl frameTopRated;

    protected ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon)(Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #region Overrides

    protected override void  OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        litTopRated.Text = string.Format(TH.Translate(this, "Text_TopRated"), MediaManager.Instance.GetComponentName(SiteHelperObject));
        frameTopRated.Attributes["height"] = this.UserControlHeight.ToString();
        string siteNameVar = SiteHelperObject.SiteName;
        // The drop-down is set to TimePeriod first, so the tc value read back on the next line
        // matches the widget's configured period.
        this.ddTopRatedTimePeriod1.SelectedValue = this.TimePeriod;
        // The base URL leaves out tc, so refreshFrame can append the value that is newly chosen on
        // the client.
        var topRatedBaseUrl = string.Format("{0}?sn={1}&number={2}", ResolveUrl("~/ContentPages/TopRated.aspx"), siteNameVar, this.Number);
        frameTopRated.Attributes["src"] = topRatedBaseUrl+"&tc="+((int)this.ddTopRatedTimePeriod1.SelectedValue).ToString();
        frameTopRated.Attributes["onload"] = string.Format("toggleProgress('{0}',this)", imgProgressTopRated.ClientID);

        ddTopRatedTimePeriod1.OnClientChange = string.Format("refreshFrame('{0}', '{1}', '{2}', this.value)", frameTopRated.ClientID, imgProgressTopRated.ClientID, topRatedBaseUrl);
    }

    /// <summary>
    /// Overrides the base default with the configured count of top-rated items.
    /// </summary>
    protected override int GetDefaultNumber()
    {
        return ConfigHelper.DefaultNumberOfTopRated;
    }
    #endregion
}
