/*
 * An admin page lists sites in a grid, filtered by a free-text search and a subscription-level
 * drop-down. Each row can be deleted with its files, hidden or unhidden, or edited for public
 * access, registration, subscription level and the no-limits flag. The data source works on the
 * shared SiteManager instance and, on each select, receives a where-clause string built from the
 * filter controls. Row buttons find their site through the grid's DataKeys at the clicked row
 * index, call SiteManager, then rebind the grid. A translated placeholder item at index 0 of the
 * filter drop-down means "no filter".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using MediaLibrarian.WebCode;

public partial class Root_Admin_CleanUp : BaseRootAdminPage
{
    #region Properties

    new protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    private string FirstItemSubscriptionDropDown
    {
        // Built again on every access. The select handler, the DataBound handler and
        // OnPreRenderComplete all compare against this text, so it acts as the "no filter" marker.
        get { return String.Format("- {0} -", MediaLibrarianCore.TH.Translate(this, "Text_Subscription")); }
    }
    #endregion

    #region Methods

    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    #endregion

    #region ObjectDataSource1_Events
    protected void ObjectDataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Hands the data source the shared SiteManager so its select methods run on that instance
        // rather than a newly constructed one.
        e.ObjectInstance = MediaLibrarianCore.SiteManager.Instance;
    }
    #endregion

    #region ObjectDataSource1_Selecting
    protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        // Do not perform the actual retrieve, since this will load all data in the record we need to get a count of, just clear the input parameters
        if (e.ExecutingSelectCount)
        {
            e.InputParameters.Clear();
            // Returning here skips the where-clause construction below for the count pass.
            return;
        }

        // Construct a WHERE clause for search
        StringBuilder whereClause = new StringBuilder();

        // Check if user is trying to search a name
        if (txtSearch.Text.Length > 0)
        {
            // The same cleaned search text fills all four LIKE patterns, so "news" matches any
            // site whose name, author, template or header title contains "news".
            whereClause.AppendFormat("(SiteName LIKE '%{0}%' OR Author LIKE '%{0}%' OR TemplateName LIKE '%{0}%' OR HeaderTitle LIKE '%{0}%')", MediaLibrarianCore.Helpers.SqlHelper.CleanValue(txtSearch.Text));

        }

        // Check if we are actually going to filter subscription level
        if (ddSubscriptionLevel1.DropDownListControl.SelectedValue != FirstItemSubscriptionDropDown)
        {
            // Check if we are supposed to retrieve null
            if (String.IsNullOrEmpty(ddSubscriptionLevel1.SelectedID))
            {
                // An empty selected ID stands for the "none" choice. " AND " is prefixed only when
                // the search clause already wrote text, e.g. "(... LIKE '%a%' ...) AND
                // (SubscriptionLevelID IS NULL OR SubscriptionLevelID = '')".
                whereClause.AppendFormat("{0}(SubscriptionLevelID IS NULL OR SubscriptionLevelID = '')", whereClause.Length > 0 ? " AND " : "");
            }
            else
            {
                // Single quotes in the ID are doubled to stay inside the SQL literal, so O'X
                // becomes O''X.
                whereClause.AppendFormat("{0}(SubscriptionLevelID = '{1}')", whereClause.Length > 0 ? " AND " : "", ddSubscriptionLevel1.SelectedID.Replace("'", "''"));
            }
        }

        // With no search text and the placeholder selected, an empty string is passed.
        e.InputParameters["whereClause"] = whereClause.ToString();
    }
    #endregion

    #region GridView1_Events

    #region btnDelete_Click
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        Control c = (Control)sender;
        // The clicked button sits inside a grid row, so its naming container gives the row index
        // used to read the site-name key.
        GridViewRow gvr = c.NamingContainer as GridViewRow;

        string siteName = (string)GridView1.DataKeys[gvr.RowIndex].Value;

        MediaLibrarianCore.Site site = MediaLibrarianCore.SiteManager.Instance.Retrieve(siteName);
        if (site == null)
        {
            throw new InvalidOperationException(String.Format("Site: '{0}' could not be found.", siteName));
        }

        // The providers are cast with "as", so a provider of another type arrives as null.
        MediaLibrarianCore.SiteManager.Instance.DeleteWithFiles(site, (Membership.Provider as MediaLibrarianCore.MediaLibrarianMembershipProvider)
            , (Roles.Provider as MediaLibrarianCore.MediaLibrarianRoleProvider), this.Server);

        // Rebind after the record is deleted
        GridView1.DataBind();
    }
    #endregion

    #region GetSubscriptionLevelName
    protected string GetSubscriptionLevelName(MediaLibrarianCore.SubscriptionLevel subscriptionLevel)
    {
        if (subscriptionLevel == null)
        {
            // A site without a subscription level shows the translated "none" text in the grid.
            return MediaLibrarianCore.TH.Translate(this, "Text_None");
        }

        return subscriptionLevel.Name;
    }
    #endregion

    #region btnHideUnhide_Click
    protected void btnHideUnhide_Click(object sender, EventArgs e)
    {
        Control c = (Control)sender;
        GridViewRow gvr = c.NamingContainer as GridViewRow;

        string siteName = (string)GridView1.DataKeys[gvr.RowIndex].Value;
        // An empty key is rejected before any lookup.
        if (string.IsNullOrEmpty(siteName))
        {
            throw new InvalidOperationException("Invalid siteName");
        }

        // The site is loaded fresh and its hidden flag is flipped, with null read as not hidden,
        // so null becomes true. It is then saved.
        MediaLibrarianCore.Site site = MediaLibrarianCore.SiteManager.Instance.Retrieve(siteName);
        if (site == null)
        {
            throw new InvalidOperationException(String.Format("Site with name: '{0}' could not be found", siteName));
        }

        // Inverse the current hidden status
        site.IsHidden = !site.IsHidden.GetValueOrDefault(false);

        // Save the changes
        MediaLibrarianCore.SiteManager.Instance.Save(site);

        // Rebind after the record is saved
        GridView1.DataBind();
    }
    #endregion

    #region GridView1_RowEditing
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridView1.EditIndex = e.NewEditIndex;
    }
    #endregion

    #region GridView1_RowCancelingEdit
    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An EditIndex of -1 puts every row back into read-only mode.
        GridView1.EditIndex = -1;
    }
    #endregion

    #region GridView1_RowUpdating
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Do not handle the row update here
        e.Cancel = true;

        // Because the update is cancelled, the edited values are copied onto a freshly loaded site
        // by hand instead of by the data source.
        string siteName = (string)GridView1.DataKeys[e.RowIndex].Value;
        MediaLibrarianCore.Site site = MediaLibrarianCore.SiteManager.Instance.Retrieve(siteName);

        if (site == null)
        {
            throw new InvalidOperationException(String.Format("Site: '{0}' could not be found.", siteName));
        }

        // Retrieve the new values
        site.IsEntireSitePublic = (bool)e.NewValues["IsEntireSitePublic"];
        // The grid's field is bound to RequiresRegistrationOrDefault, but its new value is written
        // to RequiresRegistration.
        site.RequiresRegistration = (bool)e.NewValues["RequiresRegistrationOrDefault"];

        // Retrieve the selected value from the subscription level
        SingleDropDownUserControl<MediaLibrarianCore.SubscriptionLevel, string> ddSubscriptionLevel = GridView1.Rows[e.RowIndex].FindControl("ddSubscriptionLevel1") as SingleDropDownUserControl<MediaLibrarianCore.SubscriptionLevel, string>;
        // An empty selected ID is stored as is, which the filter later matches as "no level".
        site.SubscriptionLevelID = ddSubscriptionLevel.SelectedID;
        
        // Retrieve if the user wants unlimitted
        CheckBox cbNoLimits = GridView1.Rows[e.RowIndex].FindControl("cbNoLimits") as CheckBox;
        site.SubscriptionNoLimits = cbNoLimits.Checked;

        // Save the changes
        MediaLibrarianCore.SiteManager.Instance.Save(site);

        // Leaves edit mode once the save has succeeded. If the lookup throws, this line is not
        // reached.
        GridView1.EditIndex = -1;
    }
    #endregion

    #endregion

    #region btnSearch_Click
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Rebinding raises Selecting again, which reads the current search text and drop-down
        // value.
        GridView1.DataBind();
    }
    #endregion

    #region btnReset_Click
    protected void btnReset_Click(object sender, EventArgs e)
    {
        txtSearch.Text = string.Empty;
        // Index 0 holds the placeholder inserted on data binding, so this clears the level filter.
        ddSubscriptionLevel1.DropDownListControl.SelectedIndex = 0;
        GridView1.DataBind();
    }
    #endregion

    #region ddSubscriptionLevel1_DataBound
    protected void ddSubscriptionLevel1_DataBound(object sender, EventArgs e)
    {
        // The check by text keeps repeated data binding from inserting a second placeholder.
        if (ddSubscriptionLevel1.DropDownListControl.Items.FindByText(FirstItemSubscriptionDropDown) == null)
        {
            ddSubscriptionLevel1.DropDownListControl.Items.Insert(0, new ListItem(FirstItemSubscriptionDropDown));
            ddSubscriptionLevel1.DropDownListControl.SelectedIndex = 0;
        }
    }
    #endregion

    #region ddSubscriptionLevelGrid_DataBound
    protected void ddSubscriptionLevelGrid_DataBound(object sender, EventArgs e)
    {
        var dropDown = sender as SingleDropDownUserControl<MediaLibrarianCore.SubscriptionLevel, string>;

        var row = dropDown.NamingContainer as GridViewRow;
        // If the row has no Site data item, the drop-down keeps its current selection.
        var site = row.DataItem as MediaLibrarianCore.Site;

        if (site != null && site.SubscriptionLevelObject != null)
        {
            dropDown.SelectedID = site.SubscriptionLevelObject.SubscriptionLevelID;
        }
    }
    #endregion
    #endregion

    protected override void OnPreRenderComplete(EventArgs e)
    {
        // Runs after the event handlers, so the reset button's visibility reflects the filters as
        // left by search or reset.
        base.OnPreRenderComplete(e);

        // Hide the reset button if there are no running filters
        btnReset.Visible = txtSearch.Text.Length > 0 || ddSubscriptionLevel1.DropDownListControl.SelectedValue != FirstItemSubscriptionDropDown;
    }
}
