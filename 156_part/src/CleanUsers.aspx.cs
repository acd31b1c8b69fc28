/*
 * Admin page that lists users in GridView1, marks master and per-application admin accounts with
 * an icon and tooltip, and deletes a user when a row's delete button is clicked. Deletion goes
 * through the custom membership provider, scoped to the application name carried by the button,
 * and then rebinds the grid from its first page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
// Custom
using MediaLibrarianCore;

public partial class Root_Admin_CleanUsers : BaseRootAdminPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        LinkButton btn = (LinkButton) sender;
        GridViewRow row = btn.NamingContainer as GridViewRow;
        // The row's data key holds the user's Guid; the row is found through the clicked button's
        // naming container.
        Guid userIdToDelete = (Guid) GridView1.DataKeys[row.RowIndex].Value;
        MembershipUser user = Membership.GetUser(userIdToDelete);
        if (user == null)
            throw new InvalidOperationException(String.Format("User with ID: '{0}' could not be found", userIdToDelete));
        // CommandArgument carries the row's application name, so the delete targets that
        // application.
        string appName = btn.CommandArgument;
        MediaLibrarianMembershipProvider lp = (MediaLibrarianMembershipProvider) Membership.Provider;
        lp.DeleteUser(userIdToDelete, appName, true);
        updateGrid();
    }

    protected void updateGrid()
    {
        // Resetting to the first page before rebinding shows the list without the deleted user.
        GridView1.PageIndex = 0;
        GridView1.DataBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only data rows have a data key and DataItem; header, footer and pager rows are skipped.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Guid userId = (Guid) GridView1.DataKeys[e.Row.RowIndex].Value;
            string appName = (string) ((DataRowView) e.Row.DataItem)["ApplicationName"];

            MembershipUser user = Membership.GetUser(userId);
            if (user == null)
                throw new InvalidOperationException(String.Format("User with ID: '{0}' could not be found", userId));

            // Case-insensitive, so "masteradmin" also matches; this is checked first, so the
            // master icon takes precedence over the admin icon.
            bool isMasterAdminAccount = (String.Compare(user.UserName, "MasterAdmin", true) == 0);
            bool isAppAdminAccount = ((MediaLibrarianRoleProvider) Roles.Provider).IsUserInRole(user.UserName, "Admin", appName);
            Image imgType = e.Row.FindControl("imgType") as Image;
            if (isMasterAdminAccount)
            {
                imgType.ImageUrl = "~/Pictures/masteradmin.gif";
                imgType.ToolTip = TH.Translate("CommonStrings", "MasterAdmin");
            }
            else if (isAppAdminAccount)
            {
                imgType.ImageUrl = "~/Pictures/admin.gif";
                imgType.ToolTip = TH.Translate(this, "Text_AdminForSite");
            }
            else
                imgType.Visible = false;
        }
    }

}
