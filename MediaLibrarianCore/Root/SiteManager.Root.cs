using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Web;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The root admin's clean-up of sites: finding sites and deleting them with everything they own.
    /// </summary>
    public sealed partial class SiteManager
    {
        /// <summary>
        /// The folder of the files uploaded into a site's pages: ~/Upload/{SiteName}.
        /// </summary>
        public const string SiteUploadFolderFormat = "~/Upload/{0}";

        /// <summary>
        /// One page of the sites matching the where clause (all for an empty one), by name unless
        /// sorted otherwise; the total is kept for GetTotalCount.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<Site> RetrieveSites(string whereClause, string sortExpression, int maximumRows, int startRowIndex)
        {
            return RetrievePageForObjectDataSource(String.IsNullOrEmpty(whereClause) ? null : whereClause,
                String.IsNullOrEmpty(sortExpression) ? "SiteName" : sortExpression, maximumRows, startRowIndex);
        }

        /// <summary>
        /// Deletes the site with its users (their roles are kept on them), its content, its media
        /// files and its upload folder.
        /// </summary>
        public void DeleteWithFiles(Site site, MediaLibrarianMembershipProvider membershipProvider, MediaLibrarianRoleProvider roleProvider, HttpServerUtility server)
        {
            if (site == null) throw new ArgumentNullException("site", "site can't be null");
            if (membershipProvider == null) throw new ArgumentNullException("membershipProvider", "membershipProvider can't be null");
            if (roleProvider == null) throw new ArgumentNullException("roleProvider", "roleProvider can't be null");
            if (server == null) throw new ArgumentNullException("server", "server can't be null");

            foreach (User user in UserManager.Instance.GetAllUsers(site.SiteName))
                membershipProvider.DeleteUser(user.UserID, site.SiteName, true);

            foreach (Media media in ofSite<Media>(site.SiteName))
            {
                deleteFile(server, media.FilePath);
                deleteFile(server, media.ThumbnailFilePath);
            }
            deleteOfSite<Media>(site.SiteName);
            deleteOfSite<MediaCategory>(site.SiteName);
            deleteOfSite<BlogPost>(site.SiteName);
            deleteOfSite<Classified>(site.SiteName);
            deleteOfSite<Form>(site.SiteName);
            deleteOfSite<FormResults>(site.SiteName);
            deleteOfSite<Announcement>(site.SiteName);
            deleteOfSite<FunFact>(site.SiteName);
            deleteOfSite<Notification>(site.SiteName);
            deleteOfSite<NotificationQueueItem>(site.SiteName);
            deleteOfSite<MembershipInvitation>(site.SiteName);
            deleteOfSite<PagePersonalization>(site.SiteName);
            deleteOfSite<Appointment>(site.SiteName);
            deleteOfSite<CustomPage>(site.SiteName);

            string uploadFolder = server.MapPath(String.Format(SiteUploadFolderFormat, site.SiteName));
            if (Directory.Exists(uploadFolder))
                Directory.Delete(uploadFolder, true);

            Delete(site);
        }

        private Collection<T> ofSite<T>(string siteName)
        {
            return ObjectSpace.GetCollection<T>("SiteName = @p0", null, 0, 0, siteName);
        }

        private void deleteOfSite<T>(string siteName)
        {
            Collection<T> items = ofSite<T>(siteName);
            foreach (T item in items)
                ObjectSpace.MarkForDeletion(item);
            ObjectSpace.PersistChanges(items);
        }

        private static void deleteFile(HttpServerUtility server, string appRelativePath)
        {
            if (String.IsNullOrEmpty(appRelativePath))
                return;
            string path = server.MapPath(appRelativePath);
            if (File.Exists(path))
                File.Delete(path);
        }
    }
}
