using System;

namespace MediaLibrarianCore
{
    public partial class MediaLibrarianMembershipProvider
    {
        /// <summary>
        /// The user name of the member with the key; null for no member or an unknown one.
        /// </summary>
        public string GetUserName(Guid? membershipID)
        {
            if (!membershipID.HasValue)
                return null;
            User user = UserManager.Instance.Retrieve(membershipID.Value);
            return user == null ? null : user.UserName;
        }
    }
}
