/*
 * Edits one FormField through a two-way bound user control. FillControlsFromInstance copies the
 * field into the text boxes, checkbox and type dropdown, binds a disabled preview with sample
 * values, and calls ShapeControl to show only the rows that the type supports;
 * FillInstanceFromControls writes the controls back. Default values appear one per line in the box
 * and are converted to and from the manager's joined form. Picking a new type resets name, hint
 * and validation fields to that type's defaults and then raises TypeChanged for the host.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using MediaLibrarianCore;
using MediaLibrarianWeb;

public partial class Controls_Form_editFormField : InstanceBoundTwoWayUserControl<FormField, Guid>
{
    #region Properties
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)this.Context.ApplicationInstance); }
    }
    #endregion

    #region Events
    /// <summary>
    /// Handlers are kept in the control's Events list under a private static key rather than in a
    /// delegate field.
    /// </summary>
    public event EventHandler TypeChanged
    {
        add { Events.AddHandler(_typeChangedEventKey, value); }
        remove { Events.RemoveHandler(_typeChangedEventKey, value); }
    }

    protected virtual void OnTypeChanged(EventArgs e)
    {
        EventHandler handler = Events[_typeChangedEventKey] as EventHandler;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    private static readonly object _typeChangedEventKey = new object();
    #endregion

    #region Implementation of abstract methods
    protected override BaseManager<FormField, Guid> Manager
    {
        get { return FormFieldManager.Instance; }
    }

    protected override void FillControlsFromInstance(FormField instance)
    {
        // The reset runs before the null check, so a null instance still leaves the controls
        // cleared.
        ClearControl();

        if (instance == null) return;

        ddFormFieldType1.SelectedValue = instance.Type;
        txtName.Text = instance.Name;
        txtDefaultValues.Text = defaultValuesToText(instance.DefaultValues, instance);
        if (instance.Length != null)
            txtLength.Text = instance.Length.Value.ToString();
        cbRequired.Checked = instance.IsRequired;
        txtValidationRegEx.Text = instance.ValidationRegEx;
        txtValidationError.Text = instance.ValidationError;
        txtHint.Text = instance.Hint;
        // The preview only shows what the field will look like; it is disabled and filled with
        // sample values rather than real input.
        viewFormField1.Disabled = true;
        viewFormField1.BindWithSampleValues = true;
        viewFormField1.DataSource = instance;
        viewFormField1.DataBind();
        // Row visibility, box mode and label depend on the type, so this runs after every value
        // has been set.
        ShapeControl(instance);
    }

    protected override void FillInstanceFromControls(ref FormField instance)
    {
        instance.Type = ddFormFieldType1.SelectedValue;
        instance.Name = txtName.Text;
        instance.DefaultValues = textToDefaultValues(txtDefaultValues.Text);
        // Length is assigned only when the box has text, so an empty box leaves the instance's
        // existing Length unchanged. Int32.Parse throws on text that is not a whole number.
        if (!String.IsNullOrEmpty(txtLength.Text))
            instance.Length = Int32.Parse(txtLength.Text);
        instance.IsRequired = cbRequired.Checked;
        instance.ValidationRegEx = txtValidationRegEx.Text;
        instance.ValidationError = txtValidationError.Text;
        instance.Hint = txtHint.Text;
    }
    #endregion

    protected void ddFormFieldType1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The fields are reset before the event is raised, so handlers already see the new type's
        // default name and hint.
        ClearControlForTypeChange(ddFormFieldType1.SelectedValue);
        OnTypeChanged(EventArgs.Empty);
    }

    protected void ClearControlForTypeChange(FormFieldType formFieldType)
    {
        txtName.Text = ((FormFieldManager)Manager).GetFriendlyFieldName(formFieldType);
        txtHint.Text = ((FormFieldManager)Manager).GetFriendlyHint(formFieldType);
        txtDefaultValues.Text = String.Empty;
        txtValidationRegEx.Text = String.Empty;
        // The translated "Required" text is filled in only when the box is empty, so a message the
        // user typed is kept.
        if (txtValidationError.Text.Length == 0)
            txtValidationError.Text = TH.Translate("Validators", "Required");
        txtLength.Text = String.Empty;
    }

    public override void ClearControl()
    {
        base.ClearControl();
        cbRequired.Checked = false;
    }

    protected override FormField GetNewObject()
    {
        FormField result = base.GetNewObject();
        // A non-empty DataKey becomes the new object's ID, so the object stays tied to the key the
        // control is bound to.
        if (DataKey != Guid.Empty)
            result.FormFieldID = DataKey;
        return result;
    }

    private string textToDefaultValues(string text)
    {
        if (String.IsNullOrEmpty(text))
            return String.Empty;

        // Every ';' becomes '.', so a line "a;b" is saved as the single value "a.b". Splitting on
        // newlines drops blank lines: "Red", "", "Blue" gives two values.
        text = text.Replace(';', '.');

        return ((FormFieldManager)Manager).JoinDefaultValues(text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
    }

    private string defaultValuesToText(string defaultValues, FormField formField)
    {
        // With no stored defaults, non-choice fields show an empty box, while choice-based fields
        // start with the manager's sample choices.
        if (String.IsNullOrEmpty(defaultValues))
        {
            if (!formField.IsChoiceBased)
                return String.Empty;

            defaultValues = FormFieldManager.SampleChoiceDefaultValues;
        }

        // Each stored value goes on its own line, matching the line-per-value input that
        // textToDefaultValues reads back.
        return String.Join(Environment.NewLine, ((FormFieldManager)Manager).SplitDefaultValues(defaultValues, false));
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void ShapeControl(FormField formField)
    {
        liDefaultValues.Visible = formField.SupportsDefaultValues;
        divName.Visible = formField.SupportsName;
        liLength.Visible = formField.SupportsLength;
        liValidationRegEx.Visible = formField.SupportsValidationRegEx;
        liValidationError.Visible = formField.SupportsValidationError;
        liRequired.Visible = formField.SupportsRequired;
        liHint.Visible = formField.SupportsHint;

        // Choice lists and text areas get a multi-line box, since their defaults span several
        // lines.
        txtDefaultValues.TextMode = (formField.IsChoiceBased || formField.Type == FormFieldType.TextArea)
            ? TextBoxMode.MultiLine
            : TextBoxMode.SingleLine;

        // Types without a case keep whatever label text litDefaultValues already held.
        switch (formField.Type)
        {
            case FormFieldType.Country:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultCountry");
                break;

            case FormFieldType.Checkboxes:
            case FormFieldType.RadioButtons:
            case FormFieldType.DropDown:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultValues");
                break;

            case FormFieldType.Date:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultDate");
                break;

            case FormFieldType.Email:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultEmail");
                break;

            case FormFieldType.TextArea:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultText");
                break;

            case FormFieldType.Name:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultName");
                break;

            case FormFieldType.Number:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultNumber");
                break;

            case FormFieldType.Phone:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultPhone");
                break;

            case FormFieldType.Text:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultText");
                break;

            case FormFieldType.Website:
                litDefaultValues.Text = TH.Translate(this, "Text_DefaultWebsite");
                break;
        }
    }
}
