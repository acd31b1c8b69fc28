/*
 * Edits a classified ad by copying a Classified into the form's controls and reading the form back
 * into the entity. FillControlsFromInstance always resets the form through ClearControl before it
 * copies any values. FillInstanceFromControls does the reverse mapping and turns the chosen
 * duration into an expiration date. Custom fields are matched to the fixed Udf slots by their
 * Field value. A hidden field carries the picture flag across postbacks, and after a save the ad's
 * location is written back to the current user so the next cleared form is prefilled with it.
 */
using System;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianWeb.CustomWebControls;
using UserControls;

public partial class Controls_Classifieds_editClassified : CssBasedEditUserControl<Classified, Guid>
{
    protected override BaseManager<Classified, Guid> Manager
    {
        get { return ClassifiedManager.Instance; }
    }

    protected override void FillControlsFromInstance(Classified instance)
    {
        //Clear previos data
        ClearControl();

        // Because ClearControl has already run, a null instance leaves an empty form prefilled
        // with the current user's location.
        if (instance == null) return;

        // Basic properties
        ddCountry1.SelectedValue = instance.Country;
        txtState.Text = instance.State;
        txtCity.Text = instance.City;
        txtLocation.Text = instance.Location;
        ddClassifiedCategory1.SelectedID = instance.CategoryID;
        txtTitle.Text = instance.Title;
        txtDescription.Text = instance.Description;

        //Duration
        int daysDifference = (instance.ExpirationDate.Date - instance.CreatedTime.Date).Days;
        // The duration is taken back as a whole-day difference, e.g. created 3 Jan 15:00 and
        // expiring 10 Jan gives 7, which selects the item whose value is "7". If no item has that
        // value, FindByValue returns null, IndexOf gives -1 and the selection is cleared.
        ddDuration.SelectedIndex = ddDuration.Items.IndexOf(ddDuration.Items.FindByValue(daysDifference.ToString()));

        // Compensation
        if (instance.IsFree)
        {
            // A free ad always shows "0", whatever compensation is stored.
            txtCompensation.Text = 0.ToString();
        }
        else if (instance.Compensation != null)
        {
            // Formats to two decimals, e.g. 12.5 becomes "12.50".
            txtCompensation.Text = instance.Compensation.Value.ToString("F2");
        }
        cbFree.Checked = instance.IsFree;
        // The textbox is disabled for free ads, which matches what the client script does when the
        // box is checked.
        txtCompensation.Enabled = !instance.IsFree;

        // User-defined fields
        foreach (var customField in listCustomFields1.GetAllCustomFields())
        {
            ClassifiedCustomField dataObject = customField.GetDataObject();
            // Custom fields whose Field is not one of these nine values are left unchanged.
            switch (dataObject.Field)
            {
                case CustomField.Char1:
                    customField.SetValue(instance.UdfChar1);
                    break;
                case CustomField.Char2:
                    customField.SetValue(instance.UdfChar2);
                    break;
                case CustomField.Char3:
                    customField.SetValue(instance.UdfChar3);
                    break;
                case CustomField.Char4:
                    customField.SetValue(instance.UdfChar4);
                    break;
                case CustomField.Char5:
                    customField.SetValue(instance.UdfChar5);
                    break;
                case CustomField.Datetime1:
                    customField.SetValue(instance.UdfDatetime1);
                    break;
                case CustomField.Datetime2:
                    customField.SetValue(instance.UdfDatetime2);
                    break;
                case CustomField.Int1:
                    customField.SetValue(instance.UdfInt1);
                    break;
                case CustomField.Int2:
                    customField.SetValue(instance.UdfInt2);
                    break;
            }
        }
        // Stored as "True" or "False" so that FillInstanceFromControls can parse it back.
        hfHasPicture.Value = instance.HasPicture.ToString();
    }

    protected override void FillInstanceFromControls(ref Classified instance)
    {
        // Basic properties
        instance.Country = ddCountry1.SelectedValue;
        instance.State = txtState.Text;
        instance.City = txtCity.Text;
        instance.Location = txtLocation.Text;
        instance.CategoryID = ddClassifiedCategory1.SelectedID;
        instance.Title = txtTitle.Text;
        instance.Description = txtDescription.Text;
        instance.SiteName = SiteHelperObject.SiteName;

        //Duration
        int duration = int.Parse(ddDuration.SelectedValue);
        // An existing ad keeps counting from its original creation time. A new one, whose
        // CreatedTime is still at the minimum, counts from now. For example, created 1 March with
        // a duration of 30 gives an expiration of midnight on 31 March.
        DateTime startDate = instance.CreatedTime.Date > DateTime.MinValue.Date ? instance.CreatedTime : DateTime.Now;
        instance.ExpirationDate = startDate.Date.AddDays(duration);

        // Compensation
        decimal compensation;
        if (decimal.TryParse(txtCompensation.Text, out compensation))
        {
            instance.Compensation = compensation;
        }
        else
        {
            // Text that doesn't parse becomes 0 for a free ad and null otherwise. A parsable value
            // is stored as it is.
            instance.Compensation = cbFree.Checked ? 0m : (decimal?)null;
        }

        // User-defined fields
        foreach (var customField in listCustomFields1.GetAllCustomFields())
        {
            ClassifiedCustomField dataObject = customField.GetDataObject();
            // This is the same slot mapping as in FillControlsFromInstance, reading in the other
            // direction.
            switch (dataObject.Field)
            {
                case CustomField.Char1:
                    instance.UdfChar1 = customField.GetValueAsString();
                    break;
                case CustomField.Char2:
                    instance.UdfChar2 = customField.GetValueAsString();
                    break;
                case CustomField.Char3:
                    instance.UdfChar3 = customField.GetValueAsString();
                    break;
                case CustomField.Char4:
                    instance.UdfChar4 = customField.GetValueAsString();
                    break;
                case CustomField.Char5:
                    instance.UdfChar5 = customField.GetValueAsString();
                    break;
                case CustomField.Datetime1:
                    instance.UdfDatetime1 = customField.GetValueAsDateTime();
                    break;
                case CustomField.Datetime2:
                    instance.UdfDatetime2 = customField.GetValueAsDateTime();
                    break;
                case CustomField.Int1:
                    instance.UdfInt1 = customField.GetValueAsInteger();
                    break;
                case CustomField.Int2:
                    instance.UdfInt2 = customField.GetValueAsInteger();
                    break;
            }
        }

        bool hasPicture;
        // Any value other than a parsable "true" gives false.
        instance.HasPicture = bool.TryParse(hfHasPicture.Value, out hasPicture) && hasPicture;
    }

    /// <summary>
    /// Resets every input and then prefills country, city and state from the current user. Those
    /// fields are the ones that OnCurrentObjectSaved keeps up to date.
    /// </summary>
    public override void ClearControl()
    {
        // Basic properties

        txtLocation.Text = string.Empty;
        ddClassifiedCategory1.ClearSelection();
        txtTitle.Text = string.Empty;
        txtDescription.Text = string.Empty;

        //Duration
        ddDuration.ClearSelection();

        // Compensation
        txtCompensation.Text = string.Empty;
        cbFree.Checked = false;
        txtCompensation.Enabled = true;

        User user = SecurityHelper.GetCurrentUser();
        if (user != null)
        {
            ddCountry1.SelectedValue = user.Country;
            txtCity.Text = user.City;
            txtState.Text = user.State;
        }

        // Display compensation flag
        txtCompensation.Visible = ConfigHelper.Classifieds.DisplayCompensation;

        // Clear User-defined fields
        foreach (Controls_Classifieds_CustomField classifiedCustomField in listCustomFields1.GetAllCustomFields())
        {
            // Each custom field control resets its own value.
            classifiedCustomField.ClearControl();
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Compensation visibility is read from configuration on every render. The script is only
        // registered when the field is shown.
        liCompansation.Visible = ConfigHelper.Classifieds.DisplayCompensation;
        if (ConfigHelper.Classifieds.DisplayCompensation)
        {
            registerClientScript();
        }
    }

    protected override void OnCurrentObjectSaved(DataObjectArgs<Classified> args)
    {
        base.OnCurrentObjectSaved(args);

        Classified classified = args.DataObject;
        User user = SecurityHelper.GetCurrentUser();
        // Nothing is copied unless there is both a saved ad and a signed-in user.
        if (classified == null || user == null) return;

        user.Country = classified.Country;
        user.City = classified.City;
        user.State = classified.State;

        // Persisting the user makes the next ClearControl prefill the location from this ad.
        UserManager.Instance.Save(user);
    }

    protected void uploadSingleImageWithResize1_ImageUploaded(object sender, ImageFileUploadedArgs e)
    {
        // Appends the uploaded image's markup to the description and marks the ad as having a
        // picture through the hidden field.
        txtDescription.Text += e.AccessHtml;
        hfHasPicture.Value = bool.TrueString;
    }

    private void registerClientScript()
    {
        // Builds ChangeCompensation bound to the textbox's client ID. It takes the checkbox
        // element; checking it disables the textbox and sets '0', and unchecking it enables the
        // textbox and empties it.
        string source = String.Format(@"function ChangeCompensation(checkBox) {{
    var txtCompensation = $get('{0}');
    txtCompensation.disabled = checkBox.checked;
    txtCompensation.value = checkBox.checked ? '0' : '';
}}", txtCompensation.ClientID);

        // The fixed key means the script is registered only once per page for this control type.
        // The final true wraps it in script tags.
        ScriptManager.RegisterStartupScript(this, GetType(), "CompensationScript", source, true);
    }
}
