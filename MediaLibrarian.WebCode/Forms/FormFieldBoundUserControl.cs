using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

/// <summary>
/// Base of the controls that show one field of a form (~/Controls/Form/FormFields) and give what
/// was entered in it.
/// </summary>
public abstract class FormFieldBoundUserControl : InstanceBoundUserControl<FormField, Guid>
{
    /// <summary>
    /// The value entered in the field, as the results of the form hold it.
    /// </summary>
    public abstract string GetSelectedValue();

    /// <summary>
    /// Whether the control shows the field's DefaultValues as HTML (so what it gives is HTML too).
    /// </summary>
    public abstract bool DisplaysDefaultValuesInHtml { get; }

    /// <summary>
    /// A disabled field is shown read-only, with its validators off (the preview of a field).
    /// </summary>
    public bool Disabled
    {
        get { return ViewState["Disabled"] != null && (bool)ViewState["Disabled"]; }
        set { ViewState["Disabled"] = value; }
    }

    /// <summary>
    /// Whether a field with no DefaultValues shows SampleValues instead (the preview of a new
    /// field).
    /// </summary>
    public bool BindWithSampleValues
    {
        get { return ViewState["BindWithSampleValues"] != null && (bool)ViewState["BindWithSampleValues"]; }
        set { ViewState["BindWithSampleValues"] = value; }
    }

    /// <summary>
    /// The DefaultValues a field shows when bound with sample values; none for fields without
    /// choices.
    /// </summary>
    protected virtual string SampleValues
    {
        get { return String.Empty; }
    }

    /// <summary>
    /// Turns off every validator in the container and its children.
    /// </summary>
    protected void DisableValidators(Control container)
    {
        if (container == null) throw new ArgumentNullException("container", "container can't be null");
        foreach (Control control in container.Controls)
        {
            BaseValidator validator = control as BaseValidator;
            if (validator != null)
                validator.Enabled = false;
            DisableValidators(control);
        }
    }
}
