using System.Web.Security;
using MediaLibrarianCore;

/// <summary>
/// A short form for a new user: e-mail and password.
/// </summary>
public partial class Controls_createNewUserSmall : System.Web.UI.UserControl
{
    /// <summary>
    /// The name of the master administrator, the master user that manages every site.
    /// </summary>
    public const string MasterAdminUserName = "MasterAdmin";

    protected zalnoRo.WebControls.TextBoxPlus txtEmail;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvEmail;
    protected zalnoRo.WebControls.TextBoxPlus txtPassword;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;

    /// <summary>
    /// Creates the master administrator with the e-mail and password of the form; the password
    /// used is returned. Null when it can't be created, e.g. because it exists already.
    /// </summary>
    public User CreateMasterAdminUser(ref string password, ref bool sendMessage)
    {
        password = txtPassword.Text;
        MembershipCreateStatus status;
        User user = ((MediaLibrarianMembershipProvider)Membership.Provider).CreateUser(MasterAdminUserName, password, txtEmail.Text, true, null, out status);
        if (user == null)
            return null;
        user.IsMaster = true;
        UserManager.Instance.Save(user);
        return user;
    }
}
