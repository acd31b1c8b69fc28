/*
 * Shows a form field as a drop-down list filled from the field's default values, or from sample
 * choices when it has none and sample binding is on. FillControlsFromInstance binds the list and
 * sets up the required validator, OnPreRender then applies the disabled state, and
 * GetSelectedValue reads the chosen item back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public class Controls_Form_FormFields_fieldDropDown : FormFieldBoundUserControl
{
    protected DropDownList DropDown1;
    protected RequiredFieldValidator rfvDropDown;

    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    protected override void FillControlsFromInstance(FormField instance)
    {
        base.ClearControl();
        if (instance == null)
            return;
        // This writes the sample values into the passed FormField itself, so the caller's instance
        // keeps them afterwards.
        if (string.IsNullOrEmpty(instance.DefaultValues)
            && BindWithSampleValues)
            instance.DefaultValues = SampleValues;

        DropDown1.DataSource = FormFieldManager.Instance.SplitDefaultValues(instance.DefaultValues, DisplaysDefaultValuesInHtml);
        DropDown1.DataBind();
        DropDown1.ToolTip = instance.Hint;
        // Blanking the first item's value makes leaving it selected fail the required validator,
        // which treats an empty value as missing.
        if (instance.IsRequired && DropDown1.Items.Count > 0)
            DropDown1.Items[0].Value = string.Empty;
        rfvDropDown.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvDropDown.Visible = instance.IsRequired;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // When Disabled is set, the validators are switched off along with the list.
        DropDown1.Enabled = !Disabled;
        if (Disabled)
            DisableValidators(this);
    }

    public override string GetSelectedValue()
    {
        return DropDown1.SelectedValue;
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        // This false is the flag passed to SplitDefaultValues when the list is bound.
        get { return false; }
    }

    protected override string SampleValues => FormFieldManager.SampleChoiceDefaultValues;
}
