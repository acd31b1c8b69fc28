using System;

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
    }
}
