using System;
using MediaLibrarianCore;
using System.Web.UI ;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


/// <summary>
/// FormField control for fields of type email.
/// </summary>
public partial class Controls_Form_FormFields_fieldEmail : FormFieldBoundUserControl
{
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

    /// <summary>
    /// Loads configuration for this instance.
    /// </summary>
    /// <param name="instance">The configuration storage object instance.</param>
    protected override void FillControlsFromInstance(FormField instance)
    {
        // Reset first so a reused control never keeps the previous address or validator state; a
        // null instance leaves it cleared.
        ClearControl();
        if (instance == null)
        {
            return;
        }

        // Set the field data
        if (!string.IsNullOrEmpty(instance.DefaultValues))
        {
            // An empty default leaves the text cleared rather than overwriting it.
            Email1.Text = instance.DefaultValues;
        }
        Email1.TextBoxControl.ToolTip = instance.Hint;
        if (instance.Length != null)
        {
            // Columns is set only when a length is given, otherwise the text box keeps its own
            // width.
            Email1.TextBoxControl.Columns = instance.Length.Value;
        }        
        // Falls back to "*" when no validation message is configured.
        Email1.RequiredFieldValidatorControl.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        Email1.RequiredFieldValidatorControl.Visible = instance.IsRequired;
        Email1.RequiredFieldValidatorControl.Enabled = instance.IsRequired;
      
    }


    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Runs at pre-render so the Disabled state wins over what FillControlsFromInstance set for
        // the validator's visibility.
        Email1.TextBoxControl.Enabled = !Disabled;
        Email1.RequiredFieldValidatorControl.Visible = !Disabled;
    }


    /// <summary>
    /// Clears the form component.
    /// </summary>
    public override void ClearControl()
    {
        base.ClearControl();
        Email1.Text = string.Empty;

        // A disabled field turns its validators off so an empty value cannot block submission.
        if (Disabled)
        {
            DisableValidators(this);
            Email1.RequiredFieldValidatorControl.Visible = false;
        }
    }


    /// <summary>
    /// Returns the value of the form component.
    /// </summary>
    public override string GetSelectedValue()
    {
        return Email1.Text;
    }


    /// <summary>
    /// If returns TRUE, the automated re-matching with the configuration for this control will display 
    /// the configured default-value during HTML rendering (if the instance has any in the DefaultValues field).
    /// </summary>
    public override bool DisplaysDefaultValuesInHtml
    {
        // False because the default value is already put into the text box by
        // FillControlsFromInstance.
        get { return false; }
    }
}
