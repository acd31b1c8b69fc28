/*
 * Shows each time period as a link button in a repeater and marks the chosen one by disabling it
 * and giving it the "btnDisabled" class. The disabled button is the only record of the selection:
 * PreSelect sets it, SelectedValue reads it back, and OnInit starts with THIS_YEAR. A click moves
 * the selection and then raises SelectedTimePeriodChanged. Both paths bind the repeater first
 * through EnsureDataBind.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using MediaLibrarianCore;

public partial class Controls_contextTimePeriods : System.Web.UI.UserControl
{
    #region Events

    public event EventHandler SelectedTimePeriodChanged
    {
        add { Events.AddHandler(SelectedTimePeriodChangedEventKey, value); }
        remove { Events.RemoveHandler(SelectedTimePeriodChangedEventKey, value); }
    }

    #endregion

    #region Event Raising

    protected virtual void OnSelectedTimePeriodChanged(EventArgs e)
    {
        // Handlers are kept in the control's Events list under the static key; with no subscriber
        // the lookup yields null and nothing is raised.
        EventHandler handler = Events[SelectedTimePeriodChangedEventKey] as EventHandler;
        if (handler != null)
            handler(this, e);
    }

    #endregion

    #region Public Properties

    public ContextTimePeriod SelectedValue
    {
        get
        {
            EnsureDataBind();
            foreach (RepeaterItem item in rptTimePeriods.Items)
            {
                LinkButton btn = (LinkButton)item.FindControl("btnTimePeriod");
                // The first disabled button wins. If none is disabled, for example after selecting
                // a value the list leaves out, the getter throws.
                if (!btn.Enabled)
                    return (ContextTimePeriod)int.Parse(btn.CommandArgument);
            }
            throw new InvalidOperationException("ContextTimePeriod has not been pre-selected");
        }
        set
        {
            PreSelect(value);
        }
    }

    #endregion

    #region Event Overrides

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        PreSelect(ContextTimePeriod.THIS_YEAR);
    }

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnTimePeriod_Click(object sender, EventArgs e)
    {
        IButtonControl btn = (IButtonControl)sender;
        ContextTimePeriod timePeriod = (ContextTimePeriod)int.Parse(btn.CommandArgument);
        PreSelect(timePeriod);
        OnSelectedTimePeriodChanged(EventArgs.Empty);
    }

    #endregion

    #region Protected

    protected void EnsureDataBind()
    {
        // Binding only while the repeater is empty keeps later calls from rebuilding the buttons
        // and dropping the selection.
        if(rptTimePeriods.Items.Count == 0)
        {
            string[] names = Enum.GetNames(typeof(ContextTimePeriod));
            int i = 0;
            List<int> values = new List<int>();
            // GetNames and GetValues list members in the same order, so names[i] matches x; the
            // member named "default", in any letter case, is skipped.
            foreach(ContextTimePeriod x in Enum.GetValues(typeof(ContextTimePeriod)))
            {
                string name = names[i++];
                if(string.Compare(name, "default", true) != 0)
                    values.Add((int)x);
            }

            rptTimePeriods.DataSource = values;
            rptTimePeriods.DataBind();
        }
    }

    protected void PreSelect(ContextTimePeriod timePeriod)
    {
        EnsureDataBind();
        foreach(RepeaterItem item in rptTimePeriods.Items)
        {
            LinkButton btn = (LinkButton)item.FindControl("btnTimePeriod");
            // Exactly the buttons whose argument equals the period's integer text are disabled,
            // and every other button is re-enabled.
            btn.Enabled = (btn.CommandArgument != ((int)timePeriod).ToString());
            btn.CssClass = btn.Enabled ? "" : "btnDisabled";
        }
    }

    #endregion

    #region Private Members

    // Events and potential overrides
    private static readonly object SelectedTimePeriodChangedEventKey = new object();

    #endregion
}
