/*
 * Shows each custom field value of a classified as a repeater row and hides rows whose value is
 * empty. Rows come from a data source backed by the custom field manager. Each row's hidden field
 * holds a numeric ID, which becomes a property name read from the classified by reflection.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.UI.WebControls;

using MediaLibrarian;
using MediaLibrarian.WebCode;

using MediaLibrarianCore;

public class Controls_Classifieds_listCustomFields : InstanceBoundUserControl<Classified, Guid>
{
    protected Repeater rptCustomFields;
    protected ObjectDataSource ObjectDataSource1;

    protected override void FillControlsFromInstance(Classified instance)
    {
        ClearControl();
        if (instance == null)
            return;

        // Binds only when there are no rows yet, so later calls reuse the existing rows.
        if (rptCustomFields.Items.Count == 0)
            rptCustomFields.DataBind();

        foreach (RepeaterItem item in rptCustomFields.Items)
        {
            var litValue = item.FindControl("litValue") as Literal;
            var hfCustomFieldID = item.FindControl("hfCustomFieldID") as HiddenField;
            // int.Parse throws if the hidden field is empty or not numeric.
            var customField = (CustomField)int.Parse(hfCustomFieldID.Value);
            var value = this.GetPropertyValue(instance, customField);
            var hide = value == null ||
                string.IsNullOrEmpty(value.ToString());

            if (hide)
                item.Visible = false;
            else
                litValue.Text = HttpUtility.HtmlEncode(value is DateTime ? ((DateTime)value).ToShortDateString() :
                    value.ToString());
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    private object GetPropertyValue(Classified classified, CustomField customField)
    {
        if (classified == null)
            throw new ArgumentNullException("classified");

        // For example, a member named Sale_Price becomes SalePrice and is matched
        // case-insensitively.
        var fieldName = customField.ToString().Replace("_", string.Empty);
        var pi = classified.GetType().GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        // With no matching property the value is null, so the row is hidden.
        if (pi == null)
            return null;

        return pi.GetValue(classified, null);
    }

    protected void ObjectDataSource1_ObjectCreating(object sender, System.Web.UI.WebControls.ObjectDataSourceEventArgs e)
    {
        // Hands the data source the existing manager rather than letting it construct its own
        // object.
        e.ObjectInstance = ClassifiedsRuntimeManager.Instance.CustomFieldManager;
    }
}
