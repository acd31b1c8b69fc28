/*
 * Shows the form field types as a bound list and, when one is clicked, builds a new form field of
 * that type and raises an event with it. Each page load binds a dictionary from each type's
 * description to its enum name. A click reads the clicked button's CommandArgument back into the
 * enum, fills in the friendly name and hint, and gives choice-based types sample default values.
 * Subscribers to FormFieldSelectedEvent receive the new field.
 */
using System;
using System.Collections.Generic;

public class Controls_Form_selectFormField : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.DataList DataList1;

    protected ProfileCommon Profile {
        get {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)(this.Context.ApplicationInstance);
        }
    }

    /// <summary>
    /// Handlers are stored in the control's Events list under this key object, not in a delegate
    /// field.
    /// </summary>
    private static readonly object _formFieldSelectedEventKey = new object();
    public event EventHandler<DataObjectArgs<MediaLibrarianCore.FormField>> FormFieldSelectedEvent {
        add {
            Events.AddHandler(_formFieldSelectedEventKey, value);
        }
        remove {
            Events.RemoveHandler(_formFieldSelectedEventKey, value);
        }
    }

    protected virtual void OnFormFieldSelectedEvent(DataObjectArgs<MediaLibrarianCore.FormField> e) {
        EventHandler<DataObjectArgs<MediaLibrarianCore.FormField>> handler = Events[_formFieldSelectedEventKey] as EventHandler<DataObjectArgs<MediaLibrarianCore.FormField>>;
        if (handler != null) {
            handler(this, e);
        }
    }
    
    protected void Page_Load(object sender, EventArgs e) {
        // This rebinds on every load, postbacks included.
        DataList1.DataSource = this.GetEnumDataSource();
        DataList1.DataBind();
    }

    protected void btnFormField_Click(object sender, EventArgs e) {
        System.Web.UI.WebControls.IButtonControl button = (System.Web.UI.WebControls.IButtonControl)sender;
        // CommandArgument must be an enum member name, such as a value from GetEnumDataSource;
        // Enum.Parse throws on anything else.
        MediaLibrarianCore.FormFieldType type = (MediaLibrarianCore.FormFieldType)Enum.Parse(typeof(MediaLibrarianCore.FormFieldType), button.CommandArgument);
        MediaLibrarianCore.FormField field = new MediaLibrarianCore.FormField(true);
        field.Type = type;
        field.Name = MediaLibrarianCore.FormFieldManager.Instance.GetFriendlyFieldName(type);
        field.Hint = MediaLibrarianCore.FormFieldManager.Instance.GetFriendlyHint(type);
        if (field.IsChoiceBased) {
            field.DefaultValues = MediaLibrarianCore.FormFieldManager.SampleChoiceDefaultValues;
        }

        DataObjectArgs<MediaLibrarianCore.FormField> args = new DataObjectArgs<MediaLibrarianCore.FormField>(field);
        this.OnFormFieldSelectedEvent(args);
    }

    private Dictionary<string, string> GetEnumDataSource() {
        Dictionary<string, string> dataSource = new Dictionary<string, string>();
        string[] formFieldTypeNames = Enum.GetNames(typeof(MediaLibrarianCore.FormFieldType));
        int i = 0;
        // GetNames and GetValues return members in the same order, so the counter i pairs each
        // value with its own name.
        foreach (MediaLibrarianCore.FormFieldType fieldType in Enum.GetValues(typeof(MediaLibrarianCore.FormFieldType))) {
            string name = formFieldTypeNames[i++];
            // Names are compared case-insensitively, so "Default" or "DEFAULT" is also skipped.
            if (string.Compare(name, "default", true) != 0) {
                string key = MediaLibrarianCore.Helpers.EnumHelper.GetDescription(fieldType);
                // Descriptions are the keys, so two types with the same description make Add throw
                // ArgumentException.
                dataSource.Add(key, name);
            }
        }

        return dataSource;
    }
}
