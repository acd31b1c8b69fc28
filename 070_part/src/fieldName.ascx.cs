/*
 * A two-box name field for a form: it fills first and last name boxes from a form field's default
 * values, sets both required validators' text and visibility from that field, and returns the
 * typed name as one string. FillControlsFromInstance loads the controls, OnPreRender applies the
 * Disabled state just before rendering, and GetSelectedValue reads the answer back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public class Controls_Form_FormFields_fieldName : FormFieldBoundUserControl
{
    protected zalnoRo.WebControls.TextBoxPlus txtFirstName;
    protected RequiredFieldValidator rfvFirstName;
    protected zalnoRo.WebControls.TextBoxPlus txtLastName;
    protected RequiredFieldValidator rfvLastName;
    protected Panel panelName;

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
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected override void FillControlsFromInstance(MediaLibrarianCore.FormField instance)
    {
        // Clearing runs before the null check, so a null instance leaves both boxes empty rather
        // than keeping earlier values.
        ClearControl();

        if (instance == null)
        {
            return;
        }

        string firstName = null;
        string lastName = null;
        MediaLibrarianCore.FormFieldManager.Instance.ParseForTwoValues(instance.DefaultValues, out firstName, out lastName);
        txtFirstName.Text = firstName;
        txtLastName.Text = lastName;
        panelName.ToolTip = instance.Hint;
        // An empty ValidationError falls back to an asterisk marker on both validators.
        rfvFirstName.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvLastName.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;

        // Both validators are shown only when the field is required.
        rfvFirstName.Visible = instance.IsRequired;
        rfvLastName.Visible = instance.IsRequired;
    }

    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion
    #region Overrides
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // With Disabled set, the panel and the validators inside it are both turned off.
        panelName.Enabled = !Disabled;
        if (Disabled)
        {
            DisableValidators(panelName);
        }
    }

    public override String GetSelectedValue()
    {
        // Trim removes the joining space when either part is empty: first "Ann" and last "" give
        // "Ann", and both empty give "".
        return (txtFirstName.Text + " " + txtLastName.Text).Trim();
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get { return false; }
    }
    #endregion
}
