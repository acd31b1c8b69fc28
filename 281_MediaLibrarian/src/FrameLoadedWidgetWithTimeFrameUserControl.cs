using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

/// <summary>
/// Basic class for the App based on Widgets that are clickable (doesn't necesarly work with iframes but only with UserControls)
/// </summary>
public abstract class FrameLoadedWidgetWithTimeFrameUserControl : FrameLoadedWidgetUserControl
{
    #region Webpart Properties

    /// <summary>
    /// Defaults to ninety days. Being personalizable, each user's chosen period is stored by the
    /// web part framework and edited through the named editor control.
    /// </summary>
    private ContextTimePeriod _timePeriod = ContextTimePeriod.NinetyDays;
    [Personalizable(true)]
    [WebBrowsable(true)]
    [WebEditorAttribute("~/Controls/ddContextTimePeriod.ascx")]
    [LocalizedWebDisplayName("ContextTimePeriod_Text")]
    public ContextTimePeriod TimePeriod
    {
        get { return _timePeriod; }
        set { _timePeriod = value; }
    }

    #endregion Webpart Properties  
}
