using System;
using System.Collections.ObjectModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The users of the portal's sites.
    /// </summary>
    public sealed partial class UserManager : ORMapperBasedManager<User, Guid>
    {
        private static readonly object _syncLock = new object();
        private static UserManager _instance;

        private UserManager()
        {
        }

        public static UserManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new UserManager();
                return _instance;
            }
        }

        /// <summary>
        /// The user of the site with the name (user names compare ignoring case), or null.
        /// </summary>
        public User Retrieve(string userName, string siteName)
        {
            if (userName == null) throw new ArgumentNullException("userName", "userName can't be null");
            return siteName == null ? null : QueryScalar("Name = @p0 COLLATE NOCASE AND SiteName = @p1 COLLATE NOCASE", userName, siteName);
        }

        /// <summary>
        /// A master user with the name, or null.
        /// </summary>
        public User RetrieveMaster(string userName)
        {
            if (userName == null) throw new ArgumentNullException("userName", "userName can't be null");
            return QueryScalar("Name = @p0 COLLATE NOCASE AND IsMaster = 1", userName);
        }

        /// <summary>
        /// The users of the site, by name.
        /// </summary>
        public Collection<User> GetAllUsers(string siteName)
        {
            return Query("SiteName = @p0 COLLATE NOCASE", "Name", siteName);
        }
    }
}
