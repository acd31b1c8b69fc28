using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class Controls_Form_FormFields_fieldPhone : FormFieldBoundUserControl
{
    /// <summary>
    /// Populates controls on this control from the instance of the FormField.
    /// </summary>
    /// <param name="instance">The instance.</param>
    protected override void FillControlsFromInstance(MediaLibrarianCore.FormField instance)
    {
        // Clearing first means a null instance leaves the fields empty rather than holding values
        // from an earlier fill.
        ClearControl();

        if (instance == null)
            return;

        string selection;
        string extension;
        MediaLibrarianCore.FormFieldManager.Instance.ParseForTwoValues(instance.DefaultValues, out selection, out extension);

        this.txtPhone.Text = selection;
        this.txtExtension.Text = extension;

        this.txtPhone.ToolTip = instance.Hint;

        // Falls back to "*" so the required validator always shows a marker when no message is
        // set.
        this.rfvPhone.Text = string.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        this.rfvPhone.Visible = instance.IsRequired;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Validators are turned off along with the panel so a disabled field cannot block the page
        // from validating.
        this.panelNumber.Enabled = !this.Disabled;
        if (this.Disabled)
            this.DisableValidators(this.panelNumber);
    }

    /// <summary>
    /// Gets the selected value.
    /// </summary>
    /// <returns></returns>
    public override string GetSelectedValue()
    {
        // The extension part is appended only when an extension was entered; otherwise the result
        // is the phone text alone. With "555-1234" and "12" it is "555-1234 " followed by the
        // translated Text_Extension label and "12".
        return String.Format("{0}{1}",
                      this.txtPhone.Text,
                      !string.IsNullOrEmpty(this.txtExtension.Text) ? (" " + MediaLibrarianCore.TH.Translate(this, "Text_Extension") + this.txtExtension.Text) : string.Empty);
    }

    /// <summary>
    /// Gets a value indicating whether this instance displays default values when rendering the control.
    /// </summary>
    /// <value>
    /// <c>true</c> if displays default values; otherwise, <c>false</c>.
    /// </value>
    public override bool DisplaysDefaultValuesInHtml
    {
        get { return false; }
    }
}
