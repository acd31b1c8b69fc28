/*
 * Renders a widget that shows most-viewed media in an iframe. During pre-render it fills the
 * heading, frame height and time-period dropdown from inherited settings, then points the frame at
 * MostViewed.aspx and hooks client scripts to the frame's load and the dropdown's change.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class WebParts_MostViewedMedia : FrameLoadedWidgetWithTimeFrameUserControl
{
    protected Literal litMostViewed;
    protected Controls_ddContextTimePeriod ddMostViewedTimePeriod1;
    protected HtmlImage imgProgressMostViewed;
    protected HtmlGenericControl frameMostViewed;

    protected ProfileCommon Profile
    {
        get { return ((ProfileCommon)(this.Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        litMostViewed.Text = string.Format(TH.Translate(this, "Text_MostViewed"), MediaManager.Instance.GetComponentName(SiteHelperObject));
        frameMostViewed.Attributes["height"] = UserControlHeight.ToString();
        ddMostViewedTimePeriod1.SelectedValue = TimePeriod;
        string siteName = SiteHelperObject.SiteName;
        string path = ResolveUrl("~/ContentPages/MostViewed.aspx");
        string url = string.Format("{0}?sn={1}&number={2}", path, siteName, Number);
        // The period is appended separately because the base url, without it, goes to
        // refreshFrame, which adds the newly chosen value; e.g. "...?sn=Main&number=10" plus
        // "&tc=" and the period as an int.
        frameMostViewed.Attributes["src"] = url + "&tc=" + ((int)ddMostViewedTimePeriod1.SelectedValue);
        frameMostViewed.Attributes["onload"] = string.Format("toggleProgress('{0}',this)", imgProgressMostViewed.ClientID);
        ddMostViewedTimePeriod1.OnClientChange = string.Format("refreshFrame('{0}', '{1}', '{2}', this.value)", frameMostViewed.ClientID, imgProgressMostViewed.ClientID, url);
    }

    /// <summary>
    /// Supplies the configured default count of items for the most-viewed list.
    /// </summary>
    protected override int GetDefaultNumber()
    {
        return ConfigHelper.DefaultNumberOfMostViewed;
    }
}
