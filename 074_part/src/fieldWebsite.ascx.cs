/*
 * Text-box form field for a website value: it loads the box's text, tooltip, width and
 * required-field validator from a FormField, disables the box and its validators before rendering
 * when Disabled is set, and reports the typed text as the selected value.
 */
using System;
using ASP;

using MediaLibrarianCore;

public partial class Controls_Form_FormFields_fieldWebsite : FormFieldBoundUserControl {

    protected new ProfileCommon Profile {
        get {
            return (ProfileCommon) Context.Profile;
        }
    }
    protected new global_asax ApplicationInstance {
        get {
            return (global_asax) Context.ApplicationInstance;
        }
    }

    protected override void FillControlsFromInstance(FormField instance) {
        // Called before the null check, so a null instance still resets the control.
        ClearControl();

        if (instance == null) {
            return;
        }

        txtWebsite.Text = instance.DefaultValues;
        txtWebsite.ToolTip = instance.Hint;

        if (instance.Length != null) {
            txtWebsite.Columns = instance.Length.Value;
        }

        // An empty or null message falls back to an asterisk; the validator only shows for
        // required fields.
        rfvWebsite.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvWebsite.Visible = instance.IsRequired;
    }

    protected void Page_Load(object sender, EventArgs e) {
    }

    protected override void OnPreRender(EventArgs e) {
        base.OnPreRender(e);

        txtWebsite.Enabled = !Disabled;
        if (Disabled) {
            DisableValidators(this);
        }
    }

    public override string GetSelectedValue() {
        return txtWebsite.Text;
    }

    public override bool DisplaysDefaultValuesInHtml {
        get {
            return false;
        }
    }
}
