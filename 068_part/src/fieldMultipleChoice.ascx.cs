using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using MediaLibrarianCore;

/// <summary>
/// This control is part of the generic form user interface. It allows the administrator to insert a field of type "multiple choice" (=single selection from a list). When generating the HTML code for that control, generally an HTML RadioButton is instantiated.
/// </summary>
public class Controls_Form_FormFields_fieldMultipleChoice : FormFieldBoundUserControl
{
    #region Protected members

    /// <summary>
    /// The list of choices.
    /// </summary>
    protected RadioButtonList RadioButtonList1;

    /// <summary>
    /// Validator which requires a choice to be made.
    /// </summary>
    protected RequiredFieldValidator rfvRadioButtonList;

    /// <summary>
    /// Gets the profile of the user who is currently logged in.
    /// </summary>
    /// <value>The profile.</value>
    protected new ProfileCommon Profile
    {
        // Cast to the site's generated profile type so typed profile properties can be reached.
        get { return (ProfileCommon)this.Context.Profile; }
    }

    /// <summary>
    /// Gets the application instance (for shortcutted access).
    /// </summary>
    /// <value>The application instance.</value>
    protected new ASP.global_asax ApplicationInstance
    {
        // Cast to the site's own application class for direct access to its members.
        get{return (ASP.global_asax)this.Context.ApplicationInstance;}
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Fills the HTML controls with info from the specific object instance to be represented.
    /// </summary>
    /// <param name="instance">Instance, given as a <see cref="MediaLibrarianCore.FormField"/>.</param>
	protected override void FillControlsFromInstance(FormField instance)
    {
        // Inherited members check
        base.ClearControl();
        // The list is cleared before the null check, so a null instance leaves an empty control
        // rather than stale choices.
        if (instance == null) return;

        // Fill the controls
        if (String.IsNullOrEmpty(instance.DefaultValues) && this.BindWithSampleValues)
        {
            // Writing the sample string back onto the instance means the caller's FormField now
            // holds sample choices as its DefaultValues, not just this preview.
            instance.DefaultValues = this.SampleValues;
        }
        // Choices are split with HTML formatting on, because this control reports
        // DisplaysDefaultValuesInHtml as true.
        this.RadioButtonList1.DataSource = FormFieldManager.Instance.SplitDefaultValues(instance.DefaultValues, DisplaysDefaultValuesInHtml);
        this.RadioButtonList1.DataBind();
        this.RadioButtonList1.ToolTip = instance.Hint;
        // A bare asterisk is shown beside the list when no custom validation message is
        // configured.
        this.rfvRadioButtonList.ErrorMessage = String.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        // Hiding the validator removes it from the rendered page, so an optional field posts back
        // without a choice.
        this.rfvRadioButtonList.Visible = instance.IsRequired;
    }

    /// <summary>
    /// Handles the Load event of the Page control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Raises the <see cref="E:System.Web.UI.Control.PreRender"/> event.
    /// </summary>
    /// <param name="e">The <see cref="System.EventArgs"/> object that contains the event data.</param>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Disabling (required for form preview feature)
        this.RadioButtonList1.Enabled = !this.Disabled;
        if (this.Disabled)
        {
            // Runs after the base PreRender so validators stay off for a disabled form; otherwise
            // a required field could block a read-only preview.
            this.DisableValidators(this);
        }

    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns object's value encapsulated in a string.
    /// </summary>
    /// <returns>
    /// String that represents the current object.
    /// </returns>
    public override string GetSelectedValue()
    {
        // Returns an empty string when nothing is selected, which is what the required validator
        // checks against.
        return this.RadioButtonList1.SelectedValue;
    }

    /// <summary>
    /// Indicates whether the user interface control displays DefaultValues as HTML (=special formatting) or plain text.
    /// </summary>
    /// <value>True: control displays DefaultValues as HTML (=special formatting say phone numbers, emails,.. as links). False otherwise.</value>
    public override bool DisplaysDefaultValuesInHtml
    {
        get { return true; }
    }

    /// <summary>
    /// Gets a string which contains sufficient information to submit a sample value to the specific user interface control in order to visualize it in the ASPX (=to allow spotting bugs easier given the ASPX source code itself).
    /// </summary>
    /// <value>The sample values.</value>
    protected override string SampleValues
    {
        get { return FormFieldManager.SampleChoiceDefaultValues; }
    }
    #endregion
}
