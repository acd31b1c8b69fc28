using System;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianMembershipProvider
    {
        /// <summary>
        /// Deletes the user with the ID when it belongs to the site; false when there is none.
        /// </summary>
        public bool DeleteUser(Guid userID, string siteName, bool deleteAllRelatedData)
        {
            User user = UserManager.Instance.Retrieve(userID);
            if (user == null || String.Compare(user.SiteName, siteName, true) != 0)
                return false;
            UserManager.Instance.Delete(user);
            return true;
        }
    }
}
