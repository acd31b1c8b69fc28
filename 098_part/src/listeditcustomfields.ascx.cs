using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.ObjectModel;
using UserControls;
using MediaLibrarianCore;

/// <summary>
/// Hosts one custom field editor per repeater item and works on the whole set of editors as a
/// group.
/// </summary>
public class Controls_Classifieds_listEditCustomFields : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Repeater rptCustomFields;
    protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

    /// <summary>
    /// Gets the profile.
    /// </summary>
    /// <value>The profile.</value>
    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;

    /// <summary>
    /// Gets the application instance.
    /// </summary>
    /// <value>The application instance.</value>
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    /// <summary>
    /// Handles the <see cref="E:System.Web.UI.Control.Load"/> event.
    /// </summary>
    /// <param name="e">The <see cref="T:System.EventArgs"/> object that contains the event data.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void ObjectDataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Hands over the shared field manager, so the data source uses it instead of creating a
        // new instance of its type.
        e.ObjectInstance = ClassifiedsRuntimeManager.Instance.CustomFieldManager;
    }

    /// <summary>
    /// Gets all custom field controls.
    /// </summary>
    /// <returns></returns>
    public Collection<Controls_Classifieds_CustomField> GetAllCustomFields()
    {
        // Binds only when no items exist yet, because binding again rebuilds the items and drops
        // the values already entered. If the source yields no fields, this binding runs on every
        // call.
        if (this.rptCustomFields.Items.Count == 0)
        {
            this.rptCustomFields.DataBind();
        }

        Collection<Controls_Classifieds_CustomField> result = new Collection<Controls_Classifieds_CustomField>();
        foreach (RepeaterItem item in this.rptCustomFields.Items)
        {
            // The entry is null when an item has no control with this ID or it is of another type.
            Controls_Classifieds_CustomField control = item.FindControl("CustomFieldControl") as Controls_Classifieds_CustomField;
            result.Add(control);
        }

        return result;
    }

    public void ClearControl()
    {
        foreach (Controls_Classifieds_CustomField c in this.GetAllCustomFields())
        {
            c.ClearControl();
        }

    }

    /// <summary>
    /// Determines whether any custom field holds a value.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if any custom field holds a value; otherwise, <c>false</c>.
    /// </returns>
    public bool IsDirty()
    {
        foreach (Controls_Classifieds_CustomField c in this.GetAllCustomFields())
        {
            string value = c.GetValueAsString();
            // A value made only of whitespace still counts as entered.
            if (!String.IsNullOrEmpty(value))
            {
                return true;
            }
        }
        return false;
    }

}
