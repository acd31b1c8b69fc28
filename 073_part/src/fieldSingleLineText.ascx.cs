/*
 * Configures a single-line text form field from a field definition: default text, tooltip and
 * width, plus optional required and pattern validators. At pre-render, a disabled control turns
 * off its text box and validators. The submitted value is read straight from the text box.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;

public partial class Controls_Form_FormFields_fieldSingleLineText : FormFieldBoundUserControl
{
    #region Methods

    protected override void FillControlsFromInstance(FormField instance)
    {
        ClearControl();

        if (instance == null)
        {
            return;
        }

        this.txtLine.Text = instance.DefaultValues;
        this.txtLine.ToolTip = instance.Hint;
        if (instance.Length != null)
        {
            // Width is only overridden when a length is defined; otherwise the box keeps its
            // markup width.
            this.txtLine.Columns = instance.Length.Value;
        }

        // With no custom message, the required validator shows just an asterisk.
        rfvLine.Text = String.IsNullOrEmpty(instance.ValidationError) ? "*" : instance.ValidationError;
        rfvLine.Visible = instance.IsRequired;
        if (!string.IsNullOrEmpty(instance.ValidationRegEx))
        {
            revLine.ValidationExpression = instance.ValidationRegEx;
        }
        // An empty or missing pattern hides the validator, so no expression is applied.
        revLine.Visible = !string.IsNullOrEmpty(instance.ValidationRegEx);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        this.txtLine.Enabled = !this.Disabled;

        if (this.Disabled)
        {
            //Do not display validators
            DisableValidators(this);
        }

    }

    #endregion

    #region Base class abstract methods implementation

    public override string GetSelectedValue()
    {
        // After a postback this is the text the user entered, not necessarily the field's default.
        return txtLine.Text;
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get { return false; }
    }

    #endregion
}
