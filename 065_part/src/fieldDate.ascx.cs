/*
 * Renders a form field as a date picker with an optional required-field validator.
 * FillControlsFromInstance resets the control, then sets the picker from the field's default text
 * when that text parses as a date. It also copies the hint, the validation message and the
 * required flag. At pre-render, Disabled turns off the picker and its validators. GetSelectedValue
 * returns the chosen date in long date format, or an empty string when no date is set.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;

public class Controls_Form_FormFields_fieldDate : FormFieldBoundUserControl
{
    protected zalnoRo.WebControls.DatePicker DatePicker1;
    protected RequiredFieldValidator rfvDate;

    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected override void FillControlsFromInstance(FormField instance)
    {
        // Clearing first means a null instance or an unparsable default leaves the picker with no
        // date.
        ClearControl();
        if (instance == null) return;

        DateTime testDate;
        if (!string.IsNullOrEmpty(instance.DefaultValues) && DateTime.TryParse(instance.DefaultValues.Trim(), out testDate))
        {
            DatePicker1.SelectedDate = testDate;
        }

        DatePicker1.ToolTip = instance.Hint;
        // An empty ValidationError falls back to an asterisk as the validator text.
        rfvDate.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvDate.Visible = instance.IsRequired;
    }

    public override void ClearControl()
    {
        base.ClearControl();
        DatePicker1.SelectedDate = null;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Because this is applied at pre-render, Disabled values set later in the page cycle still
        // take effect.
        DatePicker1.Enabled = !Disabled;
        if (Disabled) DisableValidators(this);
    }

    public override string GetSelectedValue()
    {
        if (DatePicker1.SelectedDate == null) return string.Empty;
        return DatePicker1.SelectedDate.Value.ToLongDateString();
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get { return false; }
    }
}
