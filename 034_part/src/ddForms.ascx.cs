/*
 * Shows the available forms in a drop-down and exposes the chosen one as a Form object. The list
 * is filled from FormsRuntimeManager on first need: at init and before any read or write of
 * SelectedValue. Item values are treated as form file names, which the getter resolves back to a
 * Form and the setter looks up. The inner list's change event is raised again as this control's
 * own SelectedIndexChanged event.
 */
using ASP;
using System;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public class Controls_Form_ddForms : System.Web.UI.UserControl
{
    
    protected global::System.Web.UI.WebControls.DropDownList DropDown1;
    
    /// <summary>
    /// Key object that stores the SelectedIndexChanged handlers in the control's Events list.
    /// </summary>
    private static readonly object selectedIndexChangedEventKey = new object();
    
    protected new ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public event EventHandler SelectedIndexChanged
    {
        add
        {
            this.Events.AddHandler(selectedIndexChangedEventKey, value);
        }
        remove
        {
            this.Events.RemoveHandler(selectedIndexChangedEventKey, value);
        }
    }
    
    protected virtual void OnSelectedIndexChanged(EventArgs e)
    {
        EventHandler handler = this.Events[selectedIndexChangedEventKey] as EventHandler;
        
        if ((handler != null))
        {
            handler(this, e);
        }
    }
    
    public Form SelectedValue
    {
        get
        {
            this.EnsureDataBound();
            // An empty selection, such as no item chosen, yields null rather than a lookup.
            if ((string.IsNullOrEmpty(this.DropDown1.SelectedValue) == true))
            {
                return null;
            }
            else
            {
                return FormsRuntimeManager.Instance.GetSingleFormFromFileName(this.DropDown1.SelectedValue);
            }
        }
        set
        {
            this.EnsureDataBound();
            // The selection is cleared first, so a null value or an unmatched form leaves nothing
            // selected; an unmatched lookup gives IndexOf(null), which is -1.
            this.DropDown1.ClearSelection();
            if ((value == null))
            {
                return;
            }
            if ((string.IsNullOrEmpty(value.FileName) == false))
            {
                this.DropDown1.SelectedIndex = this.DropDown1.Items.IndexOf(this.DropDown1.Items.FindByValue(value.FileName));
            }
            else
            {
                // Forms without a file name are matched by their display text instead.
                this.DropDown1.SelectedIndex = this.DropDown1.Items.IndexOf(this.DropDown1.Items.FindByText(value.Name));
            }
        }
    }
    
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Binding here puts the items in place before Page_Load or any SelectedValue call runs.
        this.EnsureDataBound();
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    
    protected void EnsureDataBound()
    {
        // With fewer than two items, the list is bound again, so a list of zero or one item is
        // rebound on every call.
        if ((this.DropDown1.Items.Count < 2))
        {
            this.DropDown1.DataSource = FormsRuntimeManager.Instance.GetAllForms();
            this.DropDown1.DataBind();
        }
    }
    
    protected void DropDown1_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.OnSelectedIndexChanged(e);
    }
}
