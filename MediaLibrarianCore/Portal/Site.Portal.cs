using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

namespace MediaLibrarianCore
{
    public sealed partial class SiteManager
    {
        /// <summary>
        /// The user name of a demo site's administrator.
        /// </summary>
        public const string DemoAdministratorUserName = "Admin";

        /// <summary>
        /// Names no site may take: the root portal's folder and the web application's own folders,
        /// whose URLs are never a site's.
        /// </summary>
        public static string[] ForbiddenSiteNames
        {
            get
            {
                var names = new List<string> { "Root" };
                string root = HostingEnvironment.MapPath("~/");
                if (root != null)
                    names.AddRange(Directory.GetDirectories(root).Select(Path.GetFileName));
                return names.ToArray();
            }
        }

        /// <summary>
        /// Deletes the demo sites older than ConfigHelper.RootSite.DemoSiteLifetimeInHours with
        /// their users (the users and their roles are stored in the table User).
        /// </summary>
        public void CleanDemoSites(MediaLibrarianMembershipProvider membershipProvider, MediaLibrarianRoleProvider roleProvider, HttpServerUtility server)
        {
            DateTime createdBefore = DateTime.Now.AddHours(-ConfigHelper.RootSite.DemoSiteLifetimeInHours);
            foreach (Site site in Query("IsDemo = 1 AND Created < @p0", null, createdBefore))
            {
                foreach (User user in UserManager.Instance.GetAllUsers(site.SiteName))
                    UserManager.Instance.Delete(user);
                Delete(site);
            }
        }

        /// <summary>
        /// Creates a demo site with a free name and its administrator (DemoAdministratorUserName,
        /// with a made-up password), mails the administrator's account to the given address and
        /// returns the site; null when it could not be created (the reason goes to the event log).
        /// </summary>
        public Site CreateDemoSite(string demoSiteFolderPath, string physicalApplicationPath, string invitationFilePath, string administratorEmail,
                                   MediaLibrarianMembershipProvider membershipProvider, MediaLibrarianRoleProvider roleProvider, out string administratorEmailSent)
        {
            if (String.IsNullOrEmpty(administratorEmail)) throw new ArgumentNullException("administratorEmail", "administratorEmail can't be null");
            if (membershipProvider == null) throw new ArgumentNullException("membershipProvider", "membershipProvider can't be null");
            administratorEmailSent = String.Empty;

            Site site = ObjectSpace.GetObject<Site>();
            site.SiteName = getFreeDemoSiteName();
            site.Created = DateTime.Now;
            site.IsDemo = true;
            site.RunSetupSiteWizard = false;
            try
            {
                Save(site);
                string password = Membership.GeneratePassword(Math.Max(8, membershipProvider.MinRequiredPasswordLength), 0);
                MembershipCreateStatus status;
                User administrator = membershipProvider.CreateUser(DemoAdministratorUserName, password, administratorEmail, true, site.SiteName, out status);
                if (administrator == null)
                    throw new MembershipCreateUserException(status);
                administrator.RoleNames = String.Join(",", new[] { MediaLibrarianRoleProvider.AdministratorsRole, MediaLibrarianRoleProvider.SiteOwnersRole });
                UserManager.Instance.Save(administrator);

                MediaLibrarianMailMessage message = new MediaLibrarianMailMessage();
                message.AddTOAddresses(administratorEmail);
                message.Subject = String.Format(TH.Translate("SiteManager", "Text_DemoSiteSubject"), site.SiteName);
                message.Body = String.Format(TH.Translate("SiteManager", "Text_DemoSiteBody"), URLs.ResolveToExternal(new SiteHelper(site.SiteName).HomeURL),
                                             DemoAdministratorUserName, password);
                new MediaLibrarianSmtpClient().Send(message);
                administratorEmailSent = administratorEmail;
                return site;
            }
            catch (Exception ex)
            {
                EventLogManager.Instance.WriteEntry("SiteManager", EventLogType.Exception, "CreateDemoSite", null, ex.ToString());
                foreach (User user in UserManager.Instance.GetAllUsers(site.SiteName))
                    UserManager.Instance.Delete(user);
                if (IsSaved(site))
                    Delete(site);
                return null;
            }
        }

        private string getFreeDemoSiteName()
        {
            Random random = new Random();
            string name;
            do
            {
                name = "demo" + random.Next(100000, 1000000);
            } while (Retrieve(name) != null);
            return name;
        }
    }
}
