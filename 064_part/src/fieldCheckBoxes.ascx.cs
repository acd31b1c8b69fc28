/*
 * Renders a form field as a check-box list: it fills the list from the field definition's default
 * values, using sample choices when none are set and sample binding is on, and sets up a
 * minimum-selection validator from the definition. Answers are read back as the ticked values
 * joined by semicolons, and at pre-render a disabled field locks the list and its validators.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using MediaLibrarianCore;

public class Controls_Form_FormFields_fieldCheckBoxes : FormFieldBoundUserControl
{
    protected System.Web.UI.WebControls.CheckBoxList cbList;
    protected zalnoRo.WebControls.CheckBoxListValidator Validator1;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected override void FillControlsFromInstance(FormField instance)
    {
        // Clearing runs before the null check, so a null instance still resets the control.
        ClearControl();

        if (instance == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(instance.DefaultValues) && BindWithSampleValues)
        {
            // This writes into the instance itself, so the caller's field object keeps the sample
            // values.
            instance.DefaultValues = SampleValues;
        }

        cbList.DataSource = FormFieldManager.Instance.SplitDefaultValues(instance.DefaultValues, DisplaysDefaultValuesInHtml);
        cbList.DataBind();

        cbList.ToolTip = instance.Hint;

        Validator1.Text = (string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError);
        // With no items, zero selections are demanded, so the validator cannot fail on an empty
        // list.
        Validator1.MinimumNumberOfSelectedCheckBoxes = (cbList.Items.Count > 0 ? 1 : 0);
        Validator1.Visible = instance.IsRequired;
    }

    protected override string SampleValues
    {
        get
        {
            return FormFieldManager.SampleChoiceDefaultValues;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    public override string GetSelectedValue()
    {
        if (cbList.Items == null || cbList.Items.Count == 0)
        {
            return string.Empty;
        }

        List<string> selectedValues = new List<string>();

        foreach (System.Web.UI.WebControls.ListItem li in cbList.Items)
        {
            if (li.Selected)
            {
                selectedValues.Add(li.Value);
            }
        }

        // For example, ticked "Red" and "Blue" give "Red;Blue", and no ticks give an empty string.
        return string.Join(';'.ToString(), selectedValues.ToArray());
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get
        {
            return true;
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        cbList.Enabled = !Disabled;

        // Validators are turned off with the list, so a required check does not apply to choices
        // the user cannot change.
        if (Disabled)
        {
            DisableValidators(this);
        }
    }
}
