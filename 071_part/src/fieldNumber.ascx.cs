/*
 * A number-entry form field: it copies a FormField's default value, hint, width and required-field
 * message onto a text box and its required validator. At pre-render it disables the box and calls
 * DisableValidators when the field is disabled. The chosen value is the box's raw text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using MediaLibrarianCore;

public class Controls_Form_FormFields_fieldNumber : FormFieldBoundUserControl
{
    #region Controls
    protected TextBoxPlus txtNumber;
    protected CompareValidator cmvNumber;
    protected RequiredFieldValidator rfvNumber;
    #endregion

    #region Properties
    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    #endregion

    #region Public methods
    protected override void FillControlsFromInstance(FormField instance)
    {
        // Clearing first means a null instance leaves the control empty instead of keeping an
        // earlier field's values.
        ClearControl();

        if (instance == null)
        {
            return;
        }

        txtNumber.Text = instance.DefaultValues;
        txtNumber.ToolTip = instance.Hint;

        // The box keeps its current width unless Length has a value.
        if (instance.Length != null)
        {
            txtNumber.Columns = instance.Length.Value;
        }

        // A null or empty ValidationError falls back to "*".
        rfvNumber.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvNumber.Visible = instance.IsRequired;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // This is set at pre-render, so a Disabled value assigned after the fields are filled
        // still applies.
        txtNumber.Enabled = !this.Disabled;

        if (Disabled)
        {
            DisableValidators(this);
        }
    }

    public override string GetSelectedValue()
    {
        // The text is returned unparsed, so empty or non-numeric input passes through as typed.
        return txtNumber.Text;
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get
        {
            return false;
        }
    }
    #endregion
}
