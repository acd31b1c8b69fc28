/*
 * Binds a list of users to a repeater, flags the signed-in user's entry with an extra class name,
 * and shows an empty-content control when the list has no users.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class Controls_Membership_listUsers : DataBoundUserControl<User, Guid>
{
    protected Controls_emptyContent EmptyContent1;
    protected Repeater rptUsers;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected User CurrentUser
    {
        get
        {
            // Cached after the first lookup; a null result is not stored, so the lookup runs again
            // on the next access.
            if (_currentUser == null)
            {
                _currentUser = SecurityHelper.GetCurrentUser();
            }
            return _currentUser;
        }
    }
    

    private User _currentUser;
    protected string GetCurrentMemberClass(User user)
    {
        if ((user == null)||(CurrentUser == null))
        {
            return string.Empty;
        }
        if (CurrentUser.UserID != user.UserID)
        {
            return string.Empty;
        }
        // The leading space lets this be appended after other class names.
        return " currentUser";

        
    }
 
   
    
    protected override void FillControlsFromList(IList<User> list)
    {
        base.FillControlsFromList(list);

        this.rptUsers.DataSource = list;
        this.rptUsers.DataBind();


        // Shown only for an empty list.
        EmptyContent1.Visible = list.Count <= 0;

    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
