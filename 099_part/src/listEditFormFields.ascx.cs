/*
 * Keeps an editable, reorderable list of form fields, staging it in session state between
 * postbacks. DataBind copies the bound data source into the session list, and the add and delete
 * handlers change only that list. OnPreRender rebinds the reorder list from it on each request.
 * FillListFromControls walks the session list in order, takes the edited object from each row's
 * editFormField1 control and sets WebOrder to its position, so session order decides the saved
 * order.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using AjaxControlToolkit;

using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;


public class Controls_Form_listEditFormFields : DataBoundTwoWayUserControl<FormField, Guid>
{
    protected System.Web.UI.HtmlControls.HtmlAnchor btnAddNewField;
    protected Controls_Form_selectFormField SelectFormField;
    protected Panel panelSelectFormField;
    protected PopupControlExtender popupAddNewField;
    protected ReorderList ReorderList1;

    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// The session key is the control's ID, so two instances with the same ID in one session share
    /// one list; it starts as an empty list.
    /// </summary>
    public IList<FormField> FormFieldListInSession
    {
        get
        {
            if (Session[this.ID] == null)
            {
                Session[this.ID] = new List<FormField>();
            }
            return (IList<FormField>)Session[this.ID];
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);


        // On postback the rows are fed from the session list rather than from the original data
        // source.
        if (IsPostBack)
        {
            ReorderList1.DataSource = FormFieldListInSession;
        }
    }

    public override void DataBind()
    {
        // Clearing first makes a rebind replace the list instead of appending to it; a null data
        // source leaves it empty.
        FormFieldListInSession.Clear();
        //read from user data store and populate the list
        if (base.DataSource != null)
        {
            foreach (FormField row in base.DataSource)
            {
                FormFieldListInSession.Add(row);
            }
        }
        base.DataBind();
    }


    #region ObjectDataSource


    protected override BaseManager<FormField, Guid> Manager
    {
        get { return FormFieldManager.Instance; }
    }

    #endregion

    #region FillControlsFromList/FillListFromControls
    protected override void FillControlsFromList(IList<FormField> list)
    {

    }
    protected override void FillListFromControls(ref IList<FormField> instance)
    {
        instance.Clear();//clear the list and recreate from child controls
        // Example: session list [A, B, C] yields A, B and C as read from their row controls, with
        // WebOrder 0, 1 and 2.
        for (int i = 0; i < FormFieldListInSession.Count; i++)
        {
            //for each items in the list find corresponding edit form field control
            FormField formField = FormFieldListInSession[i];
            FormField formFieldControl = findFormFieldControl(formField);
            // Every session item must have a matching rendered row, or the whole fill fails.
            if (formFieldControl == null)
                throw new InvalidOperationException(string.Format("Could not find control FormField for session FormField with ID: '{0}'", formField.FormFieldID));
            formFieldControl.WebOrder = i;
            instance.Add(formFieldControl);
        }
    }


    private FormField findFormFieldControl(FormField sessionFormField)
    {
        if (sessionFormField == null)
            throw new ArgumentNullException("formField");

        // Rows are matched by FormFieldID, and the first row with that ID is returned.
        foreach (ReorderListItem reorderListItem in ReorderList1.Items)
        {
            InstanceBoundTwoWayUserControl<FormField, Guid> editFormField =
                reorderListItem.FindControl("editFormField1") as InstanceBoundTwoWayUserControl<FormField, Guid>;

            // The row control's object carries the user's current edits, which is why it is used
            // instead of the session copy.
            FormField formField = editFormField.GetDataObject();
            if (formField.FormFieldID == sessionFormField.FormFieldID)
                return formField;
        }
        return null;
    }

    private FormField findFormFieldIsSessionList(Guid formFieldID)
    {
        foreach (FormField formField in FormFieldListInSession)
        {
            if (formField.FormFieldID == formFieldID)
            {
                return formField;
            }
        }
        return null;
    }
    #endregion
    #region events handlers

    protected void ReorderList1_ItemReorder(object sender, ReorderListItemReorderEventArgs e)
    {
    }
    protected void ReorderList1_ItemDataBound(object sender, ReorderListItemEventArgs e)
    {
    }
    /// <summary>
    /// Remove item from the session based list 
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        IButtonControl deleteButton = (IButtonControl)sender;
        Guid formFieldID = Guid.Empty;
        GuidHelper.TryParseGuid(deleteButton.CommandArgument, out formFieldID);
        // Guid.Empty counts as no ID, so a button whose argument yields it throws.
        if (formFieldID == Guid.Empty)
            throw new InvalidOperationException("btnDelete is expected to hold valid FormFieldID in its command argument");


        FormField formField = findFormFieldIsSessionList(formFieldID);
        // An ID that is not in the list is ignored, so a repeated delete does nothing.
        if (formField != null)
        {
            FormFieldListInSession.Remove(formField);
        }

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Binding here, after the event handlers have run, makes the rendered rows show this
        // request's adds and deletes.
        ReorderList1.DataSource = FormFieldListInSession;
        ReorderList1.DataBind();
    }
    #endregion
    #region logic for adding new tag

    protected void editFormField1_TypeChanged(object sender, EventArgs e)
    {
        Refresh();
    }


    #endregion

    protected void selectFormField1_OnFormFieldSelected(object sender, DataObjectArgs<FormField> e)
    {
        // Inserting at index 0 puts the new field first, so it gets WebOrder 0 at the next fill
        // and the others move down by one.
        FormFieldListInSession.Insert(0, e.DataObject);
        popupAddNewField.Cancel();
    }

    public void ClearControl()
    {
        // Both the session list and the current rows are emptied; OnPreRender then binds the
        // now-empty list.
        FormFieldListInSession.Clear();
        ReorderList1.Items.Clear();
    }
}
