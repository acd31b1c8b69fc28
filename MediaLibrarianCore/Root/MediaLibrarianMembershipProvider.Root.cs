using System;
using System.Collections.ObjectModel;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianMembershipProvider
    {
        /// <summary>
        /// Deletes the user with the ID when it is a user of the site (an empty site name for a
        /// user of no site, e.g. a master); false when there is no such user.
        /// </summary>
        public bool DeleteUser(Guid userID, string siteName, bool deleteAllRelatedData)
        {
            User user = UserManager.Instance.Retrieve(userID);
            if (user == null || String.Compare(user.SiteName ?? String.Empty, siteName ?? String.Empty, true) != 0)
                return false;
            UserManager.Instance.Delete(user);
            return true;
        }

        /// <summary>
        /// The users of the site, by name.
        /// </summary>
        public Collection<User> GetAllUsers(string siteName)
        {
            return UserManager.Instance.GetAllUsers(siteName);
        }

        /// <summary>
        /// The users of the site in its owners' role.
        /// </summary>
        public Collection<User> GetAllOwners(string siteName, MediaLibrarianRoleProvider roleProvider)
        {
            if (roleProvider == null) throw new ArgumentNullException("roleProvider", "roleProvider can't be null");
            var owners = new Collection<User>();
            foreach (string userName in roleProvider.GetUsersInRole(MediaLibrarianRoleProvider.SiteOwnersRole, siteName))
                owners.Add(GetUser(userName, siteName));
            return owners;
        }
    }
}
