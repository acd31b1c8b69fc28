/*
 * Shows a site's owners and approved members in two bound lists, with a radio list that reorders
 * the members. On the first request Page_Load calls updateLists, and a change of the radio
 * selection calls it again. updateLists fetches owners and members, binds the owners as returned,
 * and passes the members through sortAndFilterUsers, which reads the selection via GetSortBy. It
 * then sets panel visibility and heading texts from the counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using System.Web.Security;


public class MembersPage
  : BasePage, System.Web.SessionState.IRequiresSessionState
{
  #region Controls

  protected Localize locOwner;
  protected Controls_Membership_listUsers listOwners;
  protected PlaceHolder phOwner;
  protected Localize locMembers;
  protected RadioButtonList rblSortBy;
  protected PlaceHolder phSort;
  protected Controls_Membership_listUsers listMembers;
  protected UpdatePanel upnlMembers;
  protected PlaceHolder phMembers;

  #endregion

  #region Events

  protected void Page_Load ( object sender, EventArgs e )
  {
    if ( !IsPostBack )
    {
      updateLists();
    }
  }

  #endregion

  #region Methods

  protected IList<User> sortAndFilterUsers ( IList<User> users )
  {
    if ( users == null )
      return users;

    // Unapproved users are dropped before sorting, so the bound list can be shorter than the
    // member count shown in the heading.
    users = users.Where ( u => u.IsApproved ).ToList();

    MembersSortBy sortBy = GetSortBy();
    switch ( sortBy )
    {
      case MembersSortBy.LatestActivity:
        return users.OrderByDescending( u => u.LastActivityDate ).ToList();
      case MembersSortBy.CreationDate:
        return users.OrderByDescending ( u => u.CreationDate ).ToList();
      case MembersSortBy.Name:
        return users.OrderBy ( u => u.GetName() ).ToList();
        
    }

    return users;
  }

  protected override bool IsCurrentRequestAuthorized ( )
  {
    return SecurityHelper.IsCurrentRequestAuthenticated();
  }

  #endregion

  #region Implementation

  protected MembersSortBy GetSortBy ( )
  {
    // Maps by position: indexes 0, 1 and 2 give the three orders. With no selection (index -1), it
    // falls through to Default, which has the same value as LatestActivity.
    if ( rblSortBy.SelectedIndex == 0 )
    {
      return MembersSortBy.LatestActivity;
    }
    else if ( rblSortBy.SelectedIndex == 1 )
    {
      return MembersSortBy.CreationDate;
    }
    else if ( rblSortBy.SelectedIndex == 2 )
    {
      return MembersSortBy.Name;
    }

    return MembersSortBy.Default;
  }
  private void updateLists ( )
  {
    List<User> owners;
    List<User> members;
    UserManager.Instance.GetAllUsers ( SiteHelperObject.SiteName, out members, out owners, true );
    listOwners.DataSource = owners;
    listOwners.DataBind();
    phOwner.Visible = owners.Count > 0;
    IList<User> users = sortAndFilterUsers ( members );
    listMembers.DataSource = users;
    listMembers.DataBind();
    phMembers.Visible = users.Count > 0;
    // Uses the unfiltered count, so the sort choice appears whenever more than one member came
    // back. For example, 2 members with only 1 approved still shows it.
    phSort.Visible = members.Count > 1;
    locOwner.Text = owners.Count > 1 ? TH.Translate ( this, "Text_OwnerPlural" ) : TH.Translate ( this, "Text_OwnerSingle" );
    locMembers.Text = string.Format ( TH.Translate ( this, "Text_Members" ), members.Count );
  }

  protected void rblSortBy_SelectedIndexChanged ( object sender, EventArgs e )
  {
    updateLists();
  }

  #endregion

  #region Subclasses

  protected enum MembersSortBy
  {
    /// <summary>
    /// Default and LatestActivity both equal 0, so the switch sorts Default by latest activity.
    /// </summary>
    Default = 0,
    LatestActivity = 0,
    CreationDate,
    Name
  }
  #endregion
}
