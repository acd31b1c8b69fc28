/*
 * Fills a drop-down with membership invitations for the current site and can preselect the first
 * real entry. The data source's Selecting handler limits rows by site name, and after data binding
 * the first item with a non-empty value is selected when PreselectFirstNonEmtpy is set.
 */
using System;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

public partial class Controls_ddMembershipInvitation : SingleDropDownUserControl<MembershipInvitation, Guid>
{
    private bool _preselectFirstNonEmtpy;
    public bool PreselectFirstNonEmtpy
    {
        get { return _preselectFirstNonEmtpy; }
        set { _preselectFirstNonEmtpy = value; }
    }

    protected override BaseManager<MembershipInvitation, Guid> Manager
    {
        get { return MembershipInvitationManager.Instance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    protected void DataSource1_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
    {
        // Single quotes in the site name are doubled so it stays inside the quoted literal. A null
        // site name becomes empty, giving SiteName = ''.
        e.InputParameters["whereClause"] = String.Format("SiteName = '{0}'", (SiteHelper.GetCurrentSiteName() ?? String.Empty).Replace("'", "''"));
    }
    protected override void OnControlDataBound(EventArgs e)
    {
        base.OnControlDataBound(e);
        var first = FindNonEmptyItem();
        // If every item has an empty value, first is null and the existing selection is kept.
        if (PreselectFirstNonEmtpy && first != null)
        {
            ddList.SelectedIndex = ddList.Items.IndexOf(first);
        }
    }

    protected System.Web.UI.WebControls.ListItem FindNonEmptyItem()
    {
        foreach (System.Web.UI.WebControls.ListItem item in ddList.Items)
        {
            // Items with an empty Value, such as a blank placeholder entry, are skipped.
            if (!String.IsNullOrEmpty(item.Value))
            {
                return item;
            }
        }
        return null;
    }
}
