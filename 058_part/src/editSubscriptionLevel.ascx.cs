/*
 * Edit form for one SubscriptionLevel record: it copies the record's fields into text boxes and
 * check boxes, reads them back into the object, validates the object before it is saved, and
 * adjusts which controls are enabled on each render. A checked "unlimited" box stands for a null
 * limit in both directions. Validation gives a new level an ID derived from its name, rejects the
 * save if that ID is already stored, and then replaces the level's payment schemas with the ones
 * selected in mslPaymentSchema1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianWeb.CustomWebControls;
using zalnoRo.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public class Root_Admin_Controls_editSubscriptionLevel : CssBasedEditUserControl<SubscriptionLevel, string>
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected CustomValidator cbValidObject;
    protected TextBoxPlus txtName;
    protected RequiredFieldValidator rfvName;
    protected TextBoxPlus txtDescription;
    protected FixedCheckBox cbGivesAccessToAll;
    protected FixedCheckBox cbIncludeVideos;
    protected FixedCheckBox cbIncludeAudio;
    protected FixedCheckBox cbIncludeBlog;
    protected FixedCheckBox cbIncludeForms;
    protected FixedCheckBox cbIncludeUsers;
    protected FixedCheckBox cbIncludePayPal;
    protected TextBoxPlus txtNumberOfMedia;
    protected FixedCheckBox cbUnlimitedNumberOfMedia;
    protected CompareValidator cvNumberOfMedia;
    protected TextBoxPlus txtQuota;
    protected FixedCheckBox cbUnlimitedQuota;
    protected CompareValidator cvQuota;
    protected TextBoxPlus txtOrder;
    protected CompareValidator cvOrder;
    protected FixedCheckBox cbIsDefault;
    protected HyperLink hlManagePayments;
    protected Root_Admin_Controls_mslPaymentSchema mslPaymentSchema1;

    protected ProfileCommon Profile
    {
        get
        {
            return Context.Profile as ProfileCommon;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }

    /// <summary>
    /// Supplies the SubscriptionLevelManager singleton as the manager for this edit control's
    /// generic base class.
    /// </summary>
    protected override BaseManager<SubscriptionLevel, string> Manager
    {
        get { return SubscriptionLevelManager.Instance; }
    }

    /// <summary>
    /// ClearControl runs first, and a null instance returns right after it. The nullable values
    /// (media count, quota, order) are written to their text boxes only when they have a value, so
    /// for null they keep whatever ClearControl left.
    /// </summary>
    protected override void FillControlsFromInstance(SubscriptionLevel instance)
    {
        ClearControl();

        if (instance == null)
        {
            return;
        }

        txtName.Text = instance.Name;
        txtDescription.Text = instance.Description;
        cbGivesAccessToAll.Checked = instance.GivesAccessToAll;

        if (instance.NumberOfMedia.HasValue)
        {
            txtNumberOfMedia.Text = instance.NumberOfMedia.Value.ToString();
        }
        // A null NumberOfMedia is shown as unlimited. For example, null checks the box and leaves
        // the text alone, while 50 writes "50" and leaves the box unchecked.
        cbUnlimitedNumberOfMedia.Checked = !instance.NumberOfMedia.HasValue;

        if (instance.QuotaInMB.HasValue)
        {
            txtQuota.Text = instance.QuotaInMB.Value.ToString();
        }

        if (instance.WebOrder.HasValue)
        {
            txtOrder.Text = instance.WebOrder.Value.ToString();

        }

        cbUnlimitedQuota.Checked = !instance.QuotaInMB.HasValue; ;
        cbIsDefault.Checked = instance.IsDefault;
        cbIncludeVideos.Checked = instance.IncludeVideos;
        cbIncludeAudio.Checked = instance.IncludeAudio;
        cbIncludeBlog.Checked = instance.IncludeBlog;
        cbIncludeForms.Checked = instance.IncludeForms;
        cbIncludeUsers.Checked = instance.IncludeUsers;
        // IncludePayPal is nullable, and a stored null is shown as unchecked.
        cbIncludePayPal.Checked = instance.IncludePayPal.GetValueOrDefault(false);
        mslPaymentSchema1.SelectedValues = instance.PaymentSchemaList;
    }

    /// <summary>
    /// Each nullable limit is first reset to null and is replaced only when its unlimited box is
    /// unchecked and the text parses as an int. With the box unchecked, "25" saves 25, but "" or
    /// "abc" saves null, which means unlimited.
    /// </summary>
    protected override void FillInstanceFromControls(ref SubscriptionLevel instance)
    {
        instance.Name = txtName.Text;
        instance.Description = txtDescription.Text;
        instance.GivesAccessToAll = cbGivesAccessToAll.Checked;
        instance.NumberOfMedia = null;
        instance.IsDefault = cbIsDefault.Checked;
        int number;

        if (!cbUnlimitedNumberOfMedia.Checked && int.TryParse(txtNumberOfMedia.Text, out number))
        {
            instance.NumberOfMedia = number;
        }

        instance.QuotaInMB = null;
        int size;

        if (!cbUnlimitedQuota.Checked && int.TryParse(txtQuota.Text, out size))
        {
            instance.QuotaInMB = size;
        }

        instance.WebOrder = null;
        int order;

        // WebOrder has no unlimited box, so empty or non-numeric text clears the stored order.
        if (int.TryParse(txtOrder.Text, out order))
        {
            instance.WebOrder = order;
        }

        instance.IncludeVideos = cbIncludeVideos.Checked;
        instance.IncludeAudio = cbIncludeAudio.Checked;
        instance.IncludeBlog = cbIncludeBlog.Checked;
        instance.IncludeForms = cbIncludeForms.Checked;
        instance.IncludeUsers = cbIncludeUsers.Checked;
        instance.IncludePayPal = cbIncludePayPal.Checked;
    }

    /// <summary>
    /// A null object or an empty name throws instead of marking the object invalid. An object that
    /// already has an ID keeps it, even when its name has changed.
    /// </summary>
    protected override void OnValidateCurrentObject(ValidateObjectArgs<SubscriptionLevel> args)
    {
        base.OnValidateCurrentObject(args);

        if (args.DataObject == null)
        {
            //This should never happen
            throw new InvalidOperationException("Invalid SubscriptionLevel to save.");
        }

        if (string.IsNullOrEmpty(args.DataObject.Name))
        {
            throw new InvalidOperationException("SubscriptionLever has invalid name to be saved.");
        }

        SubscriptionLevel subscriptionLevel = args.DataObject;

        // Only a level without an ID is treated as new. Its ID comes from its name, so two names
        // that produce the same ID collide. A collision shows a message, sets IsValid to false and
        // returns before the ID or the payment schemas are changed.
        if (string.IsNullOrEmpty(subscriptionLevel.SubscriptionLevelID))
        {
            //Enable only creation of new data sets
            string newID = SubscriptionLevelManager.Instance.GenerateSubscriptionLevelID(subscriptionLevel.Name);
            //Determine whether such data set id exists
            var storedSubscriptionLevel = SubscriptionLevelManager.Instance.Retrieve(newID);

            if (storedSubscriptionLevel != null)
            {
                //Such subscription level ID already exists...
                InlineMessage1.Text = string.Format("Subscription Level with ID: '{0}' already exists and therefore can not be saved. Please choose different name for Subscription Level or delete old one.", newID);
                args.IsValid = false;
                return;
            }

            subscriptionLevel.SubscriptionLevelID = newID;
        }

        // This call must come after the ID is set, because AddPaymentSchema throws when the ID is
        // empty.
        AddPaymentSchema(subscriptionLevel);
        args.IsValid = true;
    }

    protected override void OnInit(EventArgs e)
    {
        // Binds the hyperlink's data-binding expressions before the base initialization runs.
        hlManagePayments.DataBind();

        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void AddPaymentSchema(SubscriptionLevel subscriptionLevel)
    {
        if (subscriptionLevel == null)
        {
            throw new ArgumentNullException("subscriptionLevel");
        }

        if (string.IsNullOrEmpty(subscriptionLevel.SubscriptionLevelID))
        {
            throw new ArgumentException(
                "SubscriptionLevel is expected to have valid SubscriptionLevelID while PaymentSchema is added");
        }

        // If the object mapper tracks this object as Deleted, it is registered again as Inserted
        // before its payment schema list is changed.
        if (DataManager.ObjectSpace.GetObjectState(subscriptionLevel) == Wilson.ORMapper.ObjectState.Deleted)
        {
            //If object is deleted, let's start tracking again
            DataManager.ObjectSpace.StartTracking(subscriptionLevel, Wilson.ORMapper.InitialState.Inserted);
        }


        // Clearing the list and then adding each selection replaces the stored schemas with the
        // current selection. An empty selection leaves the level with no payment schemas.
        subscriptionLevel.PaymentSchemaList.Clear();
        IList<PaymentSchema> paymentSchemas = mslPaymentSchema1.SelectedValues;

        foreach (PaymentSchema paymentSchema in paymentSchemas)
        {
            subscriptionLevel.PaymentSchemaList.Add(paymentSchema);
        }
    }

    /// <summary>
    /// Checking access-to-all ticks all six include boxes. Unchecking it leaves their values as
    /// they are.
    /// </summary>
    protected void cbGivesAccessToAll_CheckedChanged(object sender, EventArgs e)
    {
        if (cbGivesAccessToAll.Checked)
        {
            //Check all audio, videos, blog, forms, users and payment system boxes
            cbIncludeVideos.Checked = true;
            cbIncludeAudio.Checked = true;
            cbIncludeBlog.Checked = true;
            cbIncludeForms.Checked = true;
            cbIncludeUsers.Checked = true;
            cbIncludePayPal.Checked = true;
        }
    }

    /// <summary>
    /// Runs after the postback event handlers, so the enabled states reflect the latest check-box
    /// values. The include boxes are locked while access-to-all is checked, and each limit text box
    /// is locked while its unlimited box is checked.
    /// </summary>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        //Handle state of check boxes
        cbIncludeVideos.Enabled = !cbGivesAccessToAll.Checked;
        cbIncludeAudio.Enabled = !cbGivesAccessToAll.Checked;
        cbIncludeBlog.Enabled = !cbGivesAccessToAll.Checked;
        cbIncludeForms.Enabled = !cbGivesAccessToAll.Checked;
        cbIncludeUsers.Enabled = !cbGivesAccessToAll.Checked;
        cbIncludePayPal.Enabled = !cbGivesAccessToAll.Checked;

        txtNumberOfMedia.Enabled = !cbUnlimitedNumberOfMedia.Checked;
        txtQuota.Enabled = !cbUnlimitedQuota.Checked;
    }
}
