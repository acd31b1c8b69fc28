using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

/// <summary>
/// The control used to create and edit a FormField instance of type FieldMultipleLineText.
/// </summary>
public class Controls_Form_FormFields_fieldMultipleLineText : FormFieldBoundUserControl
{
    protected zalnoRo.WebControls.TextBoxPlus TextBox1;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvTextBox;

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Fill all controls in this User Control using the given instance of FormField.
    /// </summary>
    /// <param name="instance">The FormField instance of type FieldMultipleLineText with all values to use.</param>
    protected override void FillControlsFromInstance(FormField instance)
    {
        // Clearing first keeps values from an earlier instance from staying on screen when the new
        // instance is null.
        ClearControl();
        if (instance == null) return;

        this.TextBox1.Text = instance.DefaultValues;
        this.TextBox1.ToolTip = instance.Hint;
        // A null or non-positive length keeps the box's existing width instead of setting zero
        // columns.
        if (instance.Length != null && instance.Length > 0)
        {
            this.TextBox1.Columns = instance.Length.Value;
        }

        // Falls back to "*" when the field has no message of its own, so a required field still
        // shows a marker beside the box.
        this.rfvTextBox.Text = String.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        // The validator runs only for required fields; OnPreRender can still switch it off when
        // the control is disabled.
        this.rfvTextBox.Enabled = instance.IsRequired;
    }

    /// <summary>
    /// Check what data is needed for the GUI and load it from instance or connections.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Load data for GUI components

        //- Nothing to load
    }

    /// <summary>
    /// Setup all controls and cleanup after setting input values.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Set here so that a Disabled value changed after loading is still applied before
        // rendering.
        this.TextBox1.Enabled = !Disabled;
        if (Disabled)
        {
            DisableValidators(this);
        }
    }

    /// <summary>
    /// Get the selected value of the input.
    /// </summary>
    /// <returns>The text entered in the input.</returns>
    public override string GetSelectedValue()
    {

        return TextBox1.Text;

    }

    /// <summary>
    /// Indicates if it is a text or integer field that contains default values in its Html.
    /// </summary>
    public override bool DisplaysDefaultValuesInHtml
    {
        // The default text goes into the text box value, not into the field's Html.
        get { return false; }
    }

}
