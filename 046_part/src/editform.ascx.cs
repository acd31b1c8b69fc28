/*
 * Edits a Form record through a web user control: FillControlsFromInstance copies a form's
 * properties and field list into the inputs, and FillInstanceFromControls writes them back before
 * SaveMethod stores the form for the current site. ClearControl sets the defaults that a fill
 * starts from. Picking another form in the dropdown rebinds the control to that form. The video
 * chat option is shown only when the site configuration allows it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianWeb.CustomWebControls;

public partial class Controls_Form_editForm : CssBasedEditUserControl<Form, Guid>
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override BaseManager<Form, Guid> Manager
    {
        get { return FormManager.Instance; }
    }

    protected override void FillControlsFromInstance(Form instance)
    {
        // Reset first so that inputs with no matching value, and the null case below, keep the
        // defaults from ClearControl, such as the site owner's email and a checked store-results
        // box.
        ClearControl();
        if (instance == null)
        {
            return;
        }

        txtName.Text = instance.Name;
        txtDescription.Text = instance.Description;
        txtInstructions.Value = instance.InstructionsTopText;
        txtInstructionsBottom.Value = instance.InstructionsBottomText;
        txtSubmitButton.Text = instance.SubmitButtonText;
        txtConfirmation.Value = instance.ConfirmationText;
        // An empty stored address falls back to the current site owner's email, so saving writes
        // that address back into the form.
        txtEmail1.Text = string.IsNullOrEmpty(instance.ResultsEmailAddress) ?
                             SecurityHelper.GetCurrentSiteOwner().Email : instance.ResultsEmailAddress;
        cbStoreResults.Checked = instance.StoreResultsInDatabase ?? false;
        cbIsLocked.Checked = instance.IsLocked ?? false;
        // The checkbox is the inverse of HideVideoChat, so a null value (treated as false) leaves
        // video chat enabled.
        cbEnableVideoChat.Checked = !(instance.HideVideoChat?? false);

        ddForms1.SelectedValue = instance;
        
        ListEditFormFields1.DataSource = instance.FormFieldList;
        ListEditFormFields1.DataBind();
    }

    protected override void FillInstanceFromControls(ref Form instance)
    {
        instance.SiteObject = SiteHelperObject.SiteObject;

        instance.Name = txtName.Text;
        instance.Description = txtDescription.Text;
        instance.InstructionsTopText = txtInstructions.Value;
        instance.InstructionsBottomText = txtInstructionsBottom.Value;
        instance.SubmitButtonText = txtSubmitButton.Text;
        instance.ConfirmationText = txtConfirmation.Value;
        instance.ResultsEmailAddress = txtEmail1.Text;
        instance.StoreResultsInDatabase = cbStoreResults.Checked;
        instance.IsLocked = cbIsLocked.Checked;
        instance.HideVideoChat = !cbEnableVideoChat.Checked;

        // The field list is rebuilt from the field editor, and the Contains check means an item
        // listed twice is added only once.
        instance.FormFieldList.Clear();
        IList<FormField> fields = ListEditFormFields1.GetDataList();
        foreach (FormField item in fields)
        {
            if (!instance.FormFieldList.Contains(item))
            {
                instance.FormFieldList.Add(item);
            }
        }
    }

    public override void ClearControl()
    {
        base.ClearControl();
        txtInstructions.Value = string.Empty;
        txtInstructionsBottom.Value = string.Empty;
        txtConfirmation.Value = string.Empty;
        txtEmail1.Text = SecurityHelper.GetCurrentSiteOwner().Email;
        cbStoreResults.Checked = true;
        ListEditFormFields1.ClearControl();
    }

    protected override void SaveMethod(Form instance)
    {
        // The form is saved against the same site object that FillInstanceFromControls assigned.
        FormManager.Instance.SaveForSite(instance, SiteHelperObject.SiteObject);
    }

    protected override Button BuildSaveButton()
    {
        Button btn = base.BuildSaveButton();
        btn.Text = TH.Translate(this, "Text_SaveAsCurrent");
        return btn;
    }

    protected void ddForms1_SelectedIndexChanged(object sender, EventArgs e)
    {
        Form form = ddForms1.SelectedValue;
        if (form == null)
        {
            return;
        }
        // A null selection returns early, leaving the current inputs untouched.
        DataSource = form;
        DataBind();
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // This runs on every render, so the visibility follows the configuration and not the
        // stored form value.
        liVideoChat.Visible = ConfigHelper.Forms.EnableVideoChat;
    }
}
