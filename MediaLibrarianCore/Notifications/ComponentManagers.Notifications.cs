using System;
using System.Collections.Generic;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public sealed partial class MediaManager : IComponentManager
    {
        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_Media");
        }
    }

    public sealed partial class BlogPostManager : IComponentManager
    {
        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_BlogPost");
        }
    }

    public sealed partial class ClassifiedManager : IComponentManager
    {
        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_Classified");
        }
    }

    public sealed partial class UserManager : IComponentManager
    {
        public string GetComponentName(SiteHelper siteHelper)
        {
            return TH.Translate("ComponentNames", "Text_User");
        }

        /// <summary>
        /// The users of the site, and those of them in the Administrators role; users not
        /// approved yet only when asked.
        /// </summary>
        public void GetAllUsers(string siteName, out List<User> users, out List<User> adminUsers, bool includeNotApproved)
        {
            users = new List<User>();
            adminUsers = new List<User>();
            foreach (User user in GetAllUsers(siteName))
            {
                if (!user.IsApproved && !includeNotApproved)
                    continue;
                users.Add(user);
                if (user.IsInRole(MediaLibrarianRoleProvider.AdministratorsRole))
                    adminUsers.Add(user);
            }
        }
    }
}
