/*
 * Renders a calendar web part whose scheduler shows and edits appointments belonging to the
 * current site only. The default view and header visibility are per-user personalizable settings.
 * They are pushed onto the scheduler when the editor zone's Apply or OK is clicked, and the view
 * also on first load. Both data sources are scoped by site name: reads are filtered by it, and
 * inserts and updates are stamped with it. Editing is allowed only for admins.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Telerik.Web.UI;
using MediaLibrarian.UIModels;
using Resources;
using System.Globalization;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

public class Widgets_Calendar : WidgetUserControl, IPostBackEventHandler
{
    protected RadScheduler RadScheduler1;
    protected ObjectDataSource DataSource1;
    protected ObjectDataSource DataSource2;
    protected UpdatePanel updpanelCalendar;

    /// <summary>
    /// Week is the starting default. The cast in EditorZone_ApplyOrOKClicked and OnPreRender
    /// assumes each SchedulerViewTypeUI member has the same underlying value as the matching
    /// Telerik view.
    /// </summary>
    private SchedulerViewTypeUI _schedulerViewType = SchedulerViewTypeUI.Week;


    [LocalizedWebDisplayNameAttribute("DefaultView_Text"),
    Personalizable(true),
    LocalizedWebDescriptionAttribute("DefaultView_Description"),
    WebBrowsable]
    public SchedulerViewTypeUI SchedulerViewType 
    {
        get 
        {
            return _schedulerViewType;
        }
        set
        {
            _schedulerViewType = value;
        }
    }


    private bool _showHeader = true;

    [LocalizedWebDisplayNameAttribute("ShowHeader_Text"),
    Personalizable(true),
    LocalizedWebDescriptionAttribute("ShowHeader_Description"),
    WebBrowsable]
    public bool ShowHeader 
    {
        get 
        {
            return _showHeader;
        }
        set 
        {
            _showHeader = value;
        }
    }



    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }


    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }


    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        this.EditorZone.ApplyClicked += new EventHandler(EditorZone_ApplyOrOKClicked);
        this.EditorZone.OkClicked += new EventHandler(EditorZone_ApplyOrOKClicked);

        RadScheduler1.Culture = LocalizationHelper.ConvertToCultureSpecific(CultureInfo.CurrentUICulture);
    }


    /// <summary>
    /// Shared by Apply and OK so that edited settings reach the scheduler in the same request,
    /// instead of only the view being picked up on the next first load.
    /// </summary>
    private void EditorZone_ApplyOrOKClicked(object sender, EventArgs e)
    {
        RadScheduler1.ShowHeader = ShowHeader;
        RadScheduler1.SelectedView = (Telerik.Web.UI.SchedulerViewType)SchedulerViewType;
    }

    protected void Page_Load(object sender, EventArgs e)
    {


    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Recomputed every request, so non-admins always get a view-only scheduler, even on
        // postbacks.
        RadScheduler1.ReadOnly = !SecurityHelper.IsCurrentUserAnAdmin();

        // Only the first load applies the personalized view. On postbacks the scheduler keeps
        // whatever view the user navigated to.
        if (!IsPostBack)
        {
            RadScheduler1.SelectedView = (Telerik.Web.UI.SchedulerViewType)SchedulerViewType;
        }
    }

    protected void DataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        // Quotes are doubled before being embedded in the clause. For example, O'Brien gives
        // SiteName = 'O''Brien'. A null site name yields SiteName = ''.
        e.InputParameters["whereClause"] = String.Format("SiteName = '{0}'", (SiteHelperObject.SiteName ?? String.Empty).Replace("'", "''"));
    }

    protected void DataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Hands the data source the existing AppointmentManager.Instance rather than letting it
        // construct its own object.
        e.ObjectInstance = AppointmentManager.Instance;
    }

    /// <summary>
    /// Exactly one Appointment is required, otherwise the insert is aborted with an exception. The
    /// site stamp makes new appointments match the filter in DataSource1_Selecting.
    /// </summary>
    protected void DataSource1_Inserting(object sender, ObjectDataSourceMethodEventArgs e)
    {
        if ((e.InputParameters == null) || (e.InputParameters.Count != 1))
        {
            throw new InvalidOperationException("Invalid number of input parameters, expected - one of type MediaLibrarianCore.Appointment");
        }
        Appointment appt = e.InputParameters[0] as Appointment;
        if (appt == null)
        {
            throw new InvalidOperationException("Invalid appointment while doing an insert.");
        }
        appt.SiteName = SiteHelperObject.SiteName;
    }

    /// <summary>
    /// Same guard as inserting. Re-stamping the site keeps updated appointments inside the current
    /// site's filtered set.
    /// </summary>
    protected void DataSource1_Updating(object sender, ObjectDataSourceMethodEventArgs e)
    {
        if ((e.InputParameters == null) || (e.InputParameters.Count != 1))
        {
            throw new InvalidOperationException("Invalid number of input parameters, expected - one of type MediaLibrarianCore.Appointment");
        }
        Appointment appt = e.InputParameters[0] as Appointment;
        if (appt == null)
        {
            throw new InvalidOperationException("Invalid appointment while doing an update.");
        }
        appt.SiteName = SiteHelperObject.SiteName;
    }

    protected void DataSource2_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        // Passed as a plain parameter value, without the quote escaping used for DataSource1's
        // clause.
        e.InputParameters["siteName"] = SiteHelperObject.SiteName;
    }

    #region IPostBackEventHandler Members
    public void RaisePostBackEvent(string eventArgument)
    {
        if (String.Equals(eventArgument, "apply", StringComparison.OrdinalIgnoreCase))
        {
        }
    }
    #endregion


    protected void RadScheduler1_DataBound(object sender, EventArgs e)
    {

    }
    protected void RadScheduler1_DataBinding(object sender, EventArgs e)
    {

    }
}
