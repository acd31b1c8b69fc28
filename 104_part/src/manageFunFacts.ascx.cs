/*
 * Lets a site's users list, add, edit and delete fun facts through a DataList bound to
 * SqlDataSource1, keyed by the current site name. The edit, cancel, update and delete handlers
 * each set the data source parameters they need from the row, run the command if any, clear the
 * edit row and rebind the list. Inserts come from a popup form that the insert handler closes
 * afterward, and they also queue a new-fun-fact notification for the site. OnPreRender hides the
 * insert controls when ReadOnly is set and shows the empty-content control when the list has no
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

public partial class Controls_manageFunFacts : BaseUserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback the date box keeps what the user typed, so only the first request fills it
        // with today's date.
        if (IsPostBack)
            return;
        txtDateTime.Text = DateTime.Now.ToShortDateString();
    }
    private string _componentName;
    protected string ComponentName
    {
        get
        {
            // The name is cached on first read, so OnInit's two format calls ask the manager only
            // once.
            if (_componentName == null)
                _componentName = FunFactManager.Instance.GetComponentName(this.SiteHelperObject);

            return _componentName;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // Each translated string is used as a format pattern whose {0} receives the component
        // name.
        this.btnInsert.Text = string.Format(TH.Translate(this, "Text_AddNew"), ComponentName);
        this.panelInsertFunFact.GroupingText = string.Format(TH.Translate(this, "Text_New"), ComponentName);
    }

    protected void DataList1_EditCommand(object source, DataListCommandEventArgs e)
    {
        DataList1.EditItemIndex = e.Item.ItemIndex;
        DataList1.DataBind();
    }

    protected void DataList1_CancelCommand(object source, DataListCommandEventArgs e)
    {
        DataList1.EditItemIndex = -1;
        DataList1.DataBind();
    }

    protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        // DataKeys holds each row's fun fact id as a Guid, looked up by the position of the
        // clicked row.
        Guid id = (Guid)DataList1.DataKeys[e.Item.ItemIndex];

        SqlDataSource1.DeleteParameters["FunFactID"].DefaultValue = id.ToString();
        SqlDataSource1.Delete();

        DataList1.EditItemIndex = -1;
        DataList1.DataBind();
    }

    protected void DataList1_UpdateCommand(object source, DataListCommandEventArgs e)
    {
        Guid id = (Guid)DataList1.DataKeys[e.Item.ItemIndex];

        TextBox txtBoxDate = e.Item.FindControl("txtDateTime") as TextBox;
        TextBox txtDescriptionValue = e.Item.FindControl("txtDescription") as TextBox;
        string descriptionValue = txtDescriptionValue.Text;

        DateTime date;
        // A date that does not parse, such as "abc", falls back to the current time instead of
        // failing the update.
        if (!DateTime.TryParse(txtBoxDate.Text, out date))
            date = DateTime.Now;


        SqlDataSource1.UpdateParameters["FunFactID"].DefaultValue = id.ToString();
        SqlDataSource1.UpdateParameters["DateTime"].DefaultValue = date.ToString();
        // An empty description is replaced by a localized placeholder text.
        SqlDataSource1.UpdateParameters["Description"].DefaultValue = string.IsNullOrEmpty(descriptionValue) ? GetLocalResourceObject("Text_FunFactDescriptionHere").ToString() : descriptionValue;
        MembershipUser mu = SecurityHelper.GetCurrentUser();
        // MembershipID is set only when a user is signed in; otherwise the parameter is left as it
        // was.
        if (mu != null)
            SqlDataSource1.UpdateParameters["MembershipID"].DefaultValue = ((Guid)mu.ProviderUserKey).ToString();
        SqlDataSource1.Update();

        DataList1.EditItemIndex = -1;
        DataList1.DataBind();
    }
    
    protected void btnInsertFunFact_Click(object sender, EventArgs e)
    {
        DateTime date;
        if (!DateTime.TryParse(txtDateTime.Text, out date))
            date = DateTime.Now;


        SqlDataSource1.InsertParameters["SiteName"].DefaultValue = this.SiteHelperObject.SiteName;
        SqlDataSource1.InsertParameters["DateTime"].DefaultValue = date.ToString();

        string descriptionValue = txtDescription.Text;
        SqlDataSource1.InsertParameters["Description"].DefaultValue = string.IsNullOrEmpty(descriptionValue) ? MediaLibrarianCore.TH.Translate(this, "Text_FunFactDescriptionHere") : descriptionValue;
        
        MembershipUser mu = SecurityHelper.GetCurrentUser();
        if (mu != null)
            SqlDataSource1.InsertParameters["MembershipID"].DefaultValue = ((Guid)mu.ProviderUserKey).ToString();
        SqlDataSource1.Insert();

        // The notification is queued only after the insert has run, and it carries the site name.
        NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewFunFact, this.SiteHelperObject.SiteName);


        DataList1.EditItemIndex = -1;
        DataList1.DataBind();

        // Closes the popup that holds the insert form.
        PopEx.Cancel();
    }

    private bool _readOnly = false;
    public bool ReadOnly
    {
        get
        {
            return _readOnly;
        }
        set
        {
            _readOnly = value;
        }
    }

    protected bool DisplayDate
    {
        get
        {
            // Dates are shown unless the site's FunFact_HideDates flag is true; a null flag counts
            // as false.
            return !this.SiteHelperObject.SiteObject.FunFact_HideDates.GetValueOrDefault(false);
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        this.panelInsertButton.Visible = !ReadOnly;
        this.panelInsertFunFact.Visible = !ReadOnly;
        this.PopEx.Enabled = !ReadOnly;

        // Checked at prerender, after any command handler has rebound the list, so it reflects the
        // final item count.
        this.EmptyContent1.Visible = this.DataList1.Items.Count <= 0;
    }

    protected void btnCancelInsert_Click(object sender, EventArgs e)
    {
        PopEx.Cancel();
    }
    protected void SqlDataSource1_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
    {
        // Supplies the @SiteName parameter from the current site before each select runs.
        e.Command.Parameters["@SiteName"].Value = this.SiteHelperObject.SiteName;

    }
}
