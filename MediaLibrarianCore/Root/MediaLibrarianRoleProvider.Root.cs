using System.Web.Security;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianRoleProvider
    {
        /// <summary>
        /// Whether the user of the site is in the role.
        /// </summary>
        public bool IsUserInRole(string username, string roleName, string siteName)
        {
            User user = ((MediaLibrarianMembershipProvider)Membership.Provider).GetUser(username, siteName, false);
            return user != null && user.IsInRole(roleName);
        }
    }
}
