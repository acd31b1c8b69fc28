using MediaLibrarian.WebCode;

/// <summary>
/// The root admin's home (URLs.RootAdminHomeURL): the links of the root admin site map.
/// </summary>
public class Root_Admin_Default : BaseRootAdminPage
{
}

/// <summary>
/// The root admin's view of the portal's event log.
/// </summary>
public class Root_Admin_EventLog : BaseRootAdminPage
{
}

/// <summary>
/// The root admin's sign-out link (URLs.Controls.RootAdminLogoutControlURL), added to the tools
/// menu of the root admin pages.
/// </summary>
public class Root_Admin_Controls_Logout : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.LinkButton btnLogout;

    protected void btnLogout_Click(object sender, System.EventArgs e)
    {
        RootAdminAuthentication.SignOut();
    }
}
