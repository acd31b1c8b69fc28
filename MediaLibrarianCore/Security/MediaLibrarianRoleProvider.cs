using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Web.Security;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The portal's fixed roles, kept with each user of a site: Administrators (site admins) and
    /// SiteOwners. Calls without a site name work on the current request's site.
    /// </summary>
    public partial class MediaLibrarianRoleProvider : RoleProvider
    {
        public const string AdministratorsRole = "Administrators";
        public const string SiteOwnersRole = "SiteOwners";

        private static readonly string[] _roles = { AdministratorsRole, SiteOwnersRole };
        private string _applicationName = "/";

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(String.IsNullOrEmpty(name) ? "MediaLibrarianRoleProvider" : name, config);
            if (config != null && !String.IsNullOrEmpty(config["applicationName"]))
                _applicationName = config["applicationName"];
        }

        public override string ApplicationName { get { return _applicationName; } set { _applicationName = value; } }

        public override bool RoleExists(string roleName)
        {
            return Array.Exists(_roles, r => String.Compare(r, roleName, true) == 0);
        }

        public override string[] GetAllRoles()
        {
            return (string[])_roles.Clone();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            User user = findUser(username);
            return user != null && user.IsInRole(roleName);
        }

        public override string[] GetRolesForUser(string username)
        {
            User user = findUser(username);
            return user == null ? new string[0] : Array.FindAll(_roles, r => user.IsInRole(r));
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return GetUsersInRole(roleName, SiteHelper.GetCurrentSiteName());
        }

        /// <summary>
        /// The names of the site's users in the role.
        /// </summary>
        public string[] GetUsersInRole(string roleName, string siteName)
        {
            checkRole(roleName);
            var names = new List<string>();
            foreach (User user in UserManager.Instance.GetAllUsers(siteName))
                if (user.IsInRole(roleName))
                    names.Add(user.UserName);
            return names.ToArray();
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            return Array.FindAll(GetUsersInRole(roleName), n => n.IndexOf(usernameToMatch ?? String.Empty, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            changeRoles(usernames, roleNames, true);
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            changeRoles(usernames, roleNames, false);
        }

        private void changeRoles(string[] usernames, string[] roleNames, bool add)
        {
            if (usernames == null) throw new ArgumentNullException("usernames", "usernames can't be null");
            if (roleNames == null) throw new ArgumentNullException("roleNames", "roleNames can't be null");
            foreach (string roleName in roleNames)
                checkRole(roleName);
            foreach (string username in usernames)
            {
                User user = findUser(username);
                if (user == null) throw new ProviderException(String.Format("User {0} not found.", username));
                var roles = new List<string>(Array.FindAll(_roles, r => user.IsInRole(r)));
                foreach (string roleName in roleNames)
                {
                    roles.RemoveAll(r => String.Compare(r, roleName, true) == 0);
                    if (add)
                        roles.Add(Array.Find(_roles, r => String.Compare(r, roleName, true) == 0));
                }
                user.RoleNames = String.Join(",", roles.ToArray());
                UserManager.Instance.Save(user);
            }
        }

        public override void CreateRole(string roleName)
        {
            throw new NotSupportedException("The portal's roles are fixed.");
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            throw new NotSupportedException("The portal's roles are fixed.");
        }

        private void checkRole(string roleName)
        {
            if (!RoleExists(roleName))
                throw new ProviderException(String.Format("Role {0} does not exist.", roleName));
        }

        private static User findUser(string username)
        {
            return ((MediaLibrarianMembershipProvider)Membership.Provider).GetUser(username, SiteHelper.GetCurrentSiteName(), false);
        }
    }
}
