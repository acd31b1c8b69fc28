using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Security;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// A commented item as the media, blog and classifieds pages pass it.
    /// </summary>
    public class CommentedItem : IComponent
    {
        public string GetExternalURL(SiteHelper siteHelper)
        {
            return URLs.ResolveToExternal(siteHelper.GetSiteURL("Media.aspx?id=7"));
        }
    }

    /// <summary>
    /// Notifications, their message templates and the queue the scheduled job sends, behind the
    /// licence gate: through the runtime managers and the job.
    /// </summary>
    [Collection(MediaTests.NotificationQueueCollection)]
    public class NotificationsTests
    {
        private static string MailFolder
        {
            get { return Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "Mail"); }
        }

        /// <summary>
        /// A member of the site; admins are in the Administrators role.
        /// </summary>
        internal static User AddMember(string siteName, string name, bool isApproved, bool isAdmin)
        {
            MembershipCreateStatus status;
            ((MediaLibrarianMembershipProvider)Membership.Provider).CreateUser(name, "secret1", name + "@" + siteName.Replace("'", "") + ".example.com", isApproved, siteName, out status);
            Assert.Equal(MembershipCreateStatus.Success, status);
            if (isAdmin)
            {
                HttpContext.Current.Items[SiteHelper.ContextSiteName] = siteName;
                Roles.AddUserToRole(name, MediaLibrarianRoleProvider.AdministratorsRole);
            }
            return UserManager.Instance.Retrieve(name, siteName);
        }

        private static string MailTo(User user)
        {
            return Mails.Find(MailFolder, "To: " + user.Email);
        }

        [Fact]
        public void ManageNotificationsPage_IsRefusedByTheLicence()
        {
            HostResponse page = WebHost.SetUp.Get("/ntf-page/Admin/ManageNotifications.aspx");
            Assert.Equal(500, page.Status);
            Assert.Contains("LicenseException", page.Text);
        }

        [Fact]
        public void Comment_AndJoining_MailTheSiteAdminsWithTheTemplateFilled()
        {
            WebHost.SetUp.Run(Comment_AndJoining_MailTheSiteAdminsWithTheTemplateFilledInWeb);
        }

        private static void Comment_AndJoining_MailTheSiteAdminsWithTheTemplateFilledInWeb()
        {
            const string site = "ntf-send";
            User admin = AddMember(site, "admin", true, true);
            User optedOut = AddMember(site, "quiet", true, true);
            SecurityHelper.OptOutUser(optedOut, true);
            User member = AddMember(site, "member", true, false);
            User pending = AddMember(site, "pending", false, false);
            var siteHelper = new SiteHelper(site);

            int successes, errors;
            NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaFeedback, MediaManager.Instance, new CommentedItem(), "What a view!", siteHelper, out successes, out errors);
            Assert.Equal(1, successes);
            Assert.Equal(0, errors);
            string mail = MailTo(admin);
            Assert.Contains("Subject: New comment in the Media of ntf-send", mail);
            Assert.Contains("What a view!", mail);
            Assert.Contains("http://127.0.0.1:8080/ntf-send/Media.aspx?id=7", mail);
            Assert.Contains("http://127.0.0.1:8080/ntf-send/Admin/EditSite.aspx", mail);
            Assert.Contains("http://127.0.0.1:8080/ntf-send/optout.aspx?uid=" + (ShortGuid)admin.UserID, mail);
            Assert.DoesNotContain("[[", mail);
            Assert.Null(MailTo(optedOut));
            Assert.Null(MailTo(member));

            // the login page's generic call with the joining user
            NotificationsRuntimeManager.Instance.SendNotifications<User>(NotificationSerial.UserJoinedApprovalNeeded, UserManager.Instance, pending, "User name: pending", siteHelper);
            string joined = Mails.Find(MailFolder, "A new member of ntf-send awaits your approval");
            Assert.Contains("To: " + admin.Email, joined);
            Assert.Contains("User name: pending", joined);
            Assert.Null(MailTo(member));
            Assert.Null(MailTo(pending));

            // ratings are mailed only once the site enables them
            NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaRating, MediaManager.Instance, new CommentedItem(), "Rating: 4", siteHelper);
            Assert.Null(Mails.Find(MailFolder, "Rating: 4"));
        }

        [Fact]
        public void SiteVersion_ReplacesTheBuiltInNotification_WithItsOwnTemplate_AndCanBeDisabled()
        {
            WebHost.SetUp.Run(SiteVersion_ReplacesTheBuiltInNotification_WithItsOwnTemplate_AndCanBeDisabledInWeb);
        }

        private static void SiteVersion_ReplacesTheBuiltInNotification_WithItsOwnTemplate_AndCanBeDisabledInWeb()
        {
            const string site = "ntf-o'neil";
            AddMember(site, "owner", true, true);
            var siteHelper = new SiteHelper(site);
            List<Notification> builtIn = NotificationsRuntimeManager.Instance.GetAllNotifications(siteHelper);
            Assert.Equal(9, builtIn.Count);
            Assert.Equal(new[] { NotificationSerial.NewBlogPost, NotificationSerial.NewMedia, NotificationSerial.NewFunFact },
                builtIn.Where(n => n.IsOutbound).Select(n => n.Serial).ToArray());
            Assert.Equal("Somebody commented on an item of my Media", builtIn[0].Name);
            Assert.Equal("New comment in the [[ComponentName]] of [[BlogName]]", builtIn[0].MessageTemplateObject.Subject);

            // what the notification editor saves for the site
            var template = new MessageTemplate(true) { Subject = "Our own subject for [[BlogName]]", Body = "  Our own body  ", IsBodyHtml = false };
            MessageTemplateManager.Instance.Save(template);
            var own = new Notification(true) { Serial = NotificationSerial.MediaFeedback, Recipient = NotificationRecipient.AnyAdmin, Name = builtIn[0].Name };
            own.SiteObject = new Site { SiteName = site };
            own.MessageTemplateObject = template;
            NotificationManager.Instance.Save(own);

            List<Notification> merged = NotificationsRuntimeManager.Instance.GetAllNotifications(siteHelper);
            Assert.Equal(9, merged.Count);
            Assert.Equal(own.NotificationID, merged[0].NotificationID);
            Assert.Equal("Our own subject for [[BlogName]]", merged[0].MessageTemplateObject.Subject);
            Assert.Equal(own.NotificationID, NotificationsRuntimeManager.Instance.GetNotification(NotificationSerial.MediaFeedback, NotificationRecipient.AnyAdmin, siteHelper).NotificationID);
            Assert.NotEqual(own.NotificationID, NotificationsRuntimeManager.Instance.GetNotification(NotificationSerial.MediaFeedback, NotificationRecipient.AnyAdmin, new SiteHelper("ntf-other")).NotificationID);

            NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaFeedback, MediaManager.Instance, new CommentedItem(), null, siteHelper);
            string mail = Mails.Find(MailFolder, "Our own subject for ntf-o'neil");
            Assert.NotNull(mail);
            Assert.Contains("Our own body", mail);

            // a version without a template of its own uses the template file
            var withoutTemplate = new Notification(true) { Serial = NotificationSerial.NewMedia, Recipient = NotificationRecipient.AnyUser, SiteName = site, IsOutbound = true };
            NotificationManager.Instance.Save(withoutTemplate);
            Assert.Equal("New items in the [[ComponentName]] of [[BlogName]]", NotificationsRuntimeManager.Instance.GetNotifications(NotificationSerial.NewMedia, siteHelper)[0].MessageTemplateObject.Subject);

            own.IsDisabled = true;
            NotificationManager.Instance.Save(own);
            File.Delete(Directory.GetFiles(MailFolder, "*.eml").Single(f => Mails.Read(f).Contains("Our own subject for ntf-o'neil")));
            NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.MediaFeedback, MediaManager.Instance, new CommentedItem(), null, siteHelper);
            Assert.Null(Mails.Find(MailFolder, "Our own subject for ntf-o'neil"));
        }

        [Fact]
        public void FailingMail_IsCountedAndLogged_AndAnUnknownSerialIsRefused()
        {
            WebHost.SetUp.Run(FailingMail_IsCountedAndLogged_AndAnUnknownSerialIsRefusedInWeb);
        }

        private static void FailingMail_IsCountedAndLogged_AndAnUnknownSerialIsRefusedInWeb()
        {
            const string site = "ntf-fail";
            User admin = AddMember(site, "broken", true, true);
            admin.Email = "not an address";
            UserManager.Instance.Save(admin);

            int successes, errors;
            NotificationsRuntimeManager.Instance.SendNotifications(NotificationSerial.UserJoinedOnlyInfo, UserManager.Instance, null, "User name: new", new SiteHelper(site), out successes, out errors);
            Assert.Equal(0, successes);
            Assert.Equal(1, errors);
            Assert.Single(EventLogManager.Instance.RetrieveQuery("Source = 'Notification' AND Event = 'UserJoinedOnlyInfo to AnyAdmin' AND Type = 'Exception'"));

            Assert.Throws<InvalidOperationException>(() => NotificationsRuntimeManager.Instance.GetNotifications((NotificationSerial)99, new SiteHelper(site)));
        }

        [Fact]
        public void Dispatcher_DrainsTheQueueIntoOneMailASerialToTheApprovedMembers()
        {
            WebHost.SetUp.Run(Dispatcher_DrainsTheQueueIntoOneMailASerialToTheApprovedMembersInWeb);
        }

        private static void Dispatcher_DrainsTheQueueIntoOneMailASerialToTheApprovedMembersInWeb()
        {
            const string site = "ntf-queue";
            User member = AddMember(site, "reader", true, false);
            User pending = AddMember(site, "waiting", false, false);

            // an upload of three pictures and a blog post, as the pages queue them
            for (int i = 0; i < 3; i++)
                NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, site);
            NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewBlogPost, site);
            NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, null);
            Assert.Equal(3, NotificationQueueItemManager.Instance.Count(null));

            NotificationQueueItemsRuntimeManager.Instance.SendOutboundNotifications();

            Assert.Null(NotificationQueueItemManager.Instance.Dequeue());
            string[] mails = Directory.GetFiles(MailFolder, "*.eml").Select(Mails.Read).Where(m => m.Contains("To: " + member.Email)).ToArray();
            Assert.Single(mails, m => m.Contains("Subject: New items in the Media of ntf-queue"));
            Assert.Single(mails, m => m.Contains("Subject: New posts in the Blog of ntf-queue"));
            Assert.Contains("http://127.0.0.1:8080/ntf-queue/", mails[0]);
            Assert.Null(MailTo(pending));
            Assert.NotEmpty(EventLogManager.Instance.RetrieveQuery("Source = 'NotificationQueueItem' AND Event = 'Dispatcher'"));
        }
    }

    /// <summary>
    /// The scheduled job in a copy whose jobs are enabled (each every minute).
    /// </summary>
    public class NotificationsJobTests
    {
        [Fact]
        public void ScheduledJob_SendsTheQueuedNotificationsOnItsOwn()
        {
            WebHost.WithJobs.Get("/TestPages/Culture.aspx");
            WebHost.WithJobs.Run(QueueNewFunFact);
            string folder = Path.Combine(WebHost.WithJobs.PhysicalRoot, "App_Data", "Mail");
            string mail = null;
            for (DateTime until = DateTime.Now.AddMinutes(2); mail == null && DateTime.Now < until; Thread.Sleep(1000))
                mail = Mails.Find(folder, "Subject: New Fun Facts on ntf-job");
            Assert.NotNull(mail);
            Assert.Contains("To: fan@ntf-job.example.com", mail);
        }

        private static void QueueNewFunFact()
        {
            NotificationsTests.AddMember("ntf-job", "fan", true, false);
            NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewFunFact, "ntf-job");
            Assert.True(JobsManager.Instance.IsStarted);
        }
    }
}
