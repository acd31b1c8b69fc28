/*
 * Lists membership users in a paged grid whose rows can be selected, wiring the grid and data
 * source to the selective grid base class. The data source is given the user manager singleton.
 * Its select call gets the current site name plus a filter for users who have not opted out of
 * notifications and have logged in at least once. A header checkbox copies its state to every
 * row's checkbox, and the page size is set to 15 before rendering.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianWeb.CustomWebControls;
using MediaLibrarianCore;


using System.Data.SqlClient;
using MediaLibrarianCore;
using System.Web.Security;
using ASP;


public class Controls_Membership_listUsersSelective : SelectiveFullGridViewUserControl<User, Guid>
{
    protected GridViewEx GridView1;
    protected ObjectDataSource ObjectDataSourceMembershipUser;

    #region Properties

    protected new ProfileCommon Profile
    {
        get { return ((ProfileCommon)(this.Context.Profile)); }
    }

    protected new global_asax ApplicationInstance
    {
        get { return ((global_asax)(this.Context.ApplicationInstance)); }
    }

    protected override BaseManager<User, Guid> Manager
    {
        get { return UserManager.Instance; }
    }

    protected override bool AutoBindManagerDuringObjectCreating
    {
        get { return false; }
    }

    protected override string GridViewControlID
    {
        get { return "GridView1"; }
    }

    protected override string DataSourceControlID
    {
        get { return "ObjectDataSourceMembershipUser"; }
    }

    #endregion

    #region Event Handlers

    protected override MediaLibrarianCore.User RetrieveInstanceMethod(Guid key)
    {
        // Passing false looks the user up without marking them online; a key with no user yields
        // null, which the cast passes through.
        User u = (User)Membership.GetUser(key, false);
        return u;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void ObjectDataSourceMembershipUser_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Hands the data source the shared manager instance instead of letting it construct its
        // own.
        e.ObjectInstance = UserManager.Instance;
    }

    protected void ObjectDataSourceMembershipUser_Selecting(Object sender, ObjectDataSourceSelectingEventArgs e)
    {

        e.InputParameters["siteName"] = this.SiteHelperObject.SiteName;
        ObjectDataSourceView dsv = (ObjectDataSourceView)sender;
        Debug.Assert(dsv != null);
        if (e.ExecutingSelectCount)
        {
            // The count query runs with no parameters at all, not even the site name.
            e.InputParameters.Clear();
        }
        else
        {
            e.InputParameters["whereClause"] = "NotificationsOptOutOrDefault == @0 && LoggedInAtLeastOnce == @1 ";
            // Values bind by position: @0 is false and @1 is true.
            e.InputParameters["whereParams"] = new object[] { false, true };
 
        }
    }



    protected void cbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox currentCheckbox = (CheckBox)sender;

        GridViewRow myGridViewRow = (GridViewRow)currentCheckbox.NamingContainer;

        // The checkbox sits in the header row, whose container is the grid; Rows holds only data
        // rows.
        GridView myGridview = (GridView)myGridViewRow.NamingContainer;
        foreach (GridViewRow row in myGridview.Rows)
        {
            // Every data row must contain a checkbox with the ID selectedFlg, or this throws.
            CheckBox myCheckBox = (CheckBox)row.FindControl("selectedFlg");
            myCheckBox.Checked = currentCheckbox.Checked;
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Set after the base pre-render step so it replaces any page size set there.
        GridView1.PageSize = 15;
    }


    #endregion
}
