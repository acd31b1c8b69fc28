using System;
using System.Configuration.Provider;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianRoleProvider
    {
        /// <summary>
        /// Whether the role exists on the site: every site has the portal's fixed roles.
        /// </summary>
        public bool RoleExists(string roleName, string siteName)
        {
            return RoleExists(roleName);
        }

        public void CreateRole(string roleName, string siteName)
        {
            CreateRole(roleName);
        }

        /// <summary>
        /// Puts the user of the site into the role.
        /// </summary>
        public void AddUserToRole(string username, string roleName, string siteName)
        {
            if (username == null) throw new ArgumentNullException("username", "username can't be null");
            checkRole(roleName);
            User user = siteName == null ? null : UserManager.Instance.Retrieve(username, siteName);
            if (user == null) throw new ProviderException(String.Format("User {0} not found on site {1}.", username, siteName));
            if (user.IsInRole(roleName))
                return;
            string role = Array.Find(_roles, r => String.Compare(r, roleName, true) == 0);
            user.RoleNames = String.IsNullOrEmpty(user.RoleNames) ? role : user.RoleNames + "," + role;
            UserManager.Instance.Save(user);
        }
    }
}
