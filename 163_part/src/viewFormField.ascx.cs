/*
 * Hosts one form-field editor that is picked at bind time. Binding a FormField loads the matching
 * field user control from a fixed folder, based on the field's type. The child gets this control's
 * Disabled and sample-value settings, is added to the placeholder, and is data-bound to the same
 * field. Value queries are then passed on to that child, so they work only after binding.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public class Controls_Form_viewFormField : FormFieldBoundUserControl
{
    public const string FormFieldsFolder = "~/Controls/Form/FormFields";

    protected PlaceHolder phField;

    protected override void FillControlsFromInstance(FormField instance)
    {
        ClearControl();

        if (instance == null)
            return;

        FormFieldBoundUserControl ctlField = null;

        string type = instance.Type == FormFieldType.SingleLineText ? "SingleLineText" : instance.Type.ToString();
        // For a type named X, this gives "~/Controls/Form/FormFields/fieldX.ascx".
        string filename = string.Format("{0}/field{1}.ascx", FormFieldsFolder, type);

        // Checks the mapped physical path first, so a missing control is reported with its type
        // and path.
        if (!System.IO.File.Exists(Server.MapPath(filename)))
        {
            throw new HttpException(string.Format(
                "Could not find a user control for FormField of type '{0}' at '{1}'",
                instance.Type, filename));
        }

        ctlField = (FormFieldBoundUserControl)LoadControl(filename);
        ctlField.ID = "FieldControl";
        ctlField.Disabled = Disabled;
        ctlField.BindWithSampleValues = BindWithSampleValues;
        ctlField.EnableViewState = false;
        phField.Controls.Add(ctlField);

        // The data source is set after the child joins the placeholder, so its binding runs inside
        // the control tree.
        ctlField.DataSource = instance;
        ctlField.DataBind();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public override string GetSelectedValue()
    {
        FormFieldBoundUserControl formFieldControl;

        ValidateControlLoaded(out formFieldControl);
        return formFieldControl.GetSelectedValue();
    }

    public override bool DisplaysDefaultValuesInHtml
    {
        get
        {
            FormFieldBoundUserControl formFieldControl;

            ValidateControlLoaded(out formFieldControl);
            return formFieldControl.DisplaysDefaultValuesInHtml;
        }
    }

    protected void ValidateControlLoaded(out FormFieldBoundUserControl formFieldControl)
    {
        // Throws both before any binding (no child) and when more than one child is present.
        if (phField.Controls.Count != 1)
            throw new HttpException("phField PlaceHolder is expected to have one control. Was viewFormField.ascx data bound already ?");

        formFieldControl = phField.Controls[0] as FormFieldBoundUserControl;
        if (formFieldControl == null)
            throw new HttpException("phField PlaceHolder is expected to have one control of type IFormFieldControl.");
    }
}
