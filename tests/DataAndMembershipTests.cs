using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Wilson.ORMapper;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The data layer and membership as the web application uses them, inside a hosted copy.
    /// </summary>
    public class DataAndMembershipTests
    {
        private static void InSite(string siteName)
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = siteName;
        }

        [Fact]
        public void Database_IsCreatedFromTheSchemaOnFirstUse()
        {
            WebHost.SetUp.Run(Database_IsCreatedFromTheSchemaOnFirstUseInWeb);
        }

        private static void Database_IsCreatedFromTheSchemaOnFirstUseInWeb()
        {
            SiteManager.Instance.Save(new Site { SiteName = "created", Created = DateTime.Now });
            Assert.True(File.Exists(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "MediaLibrarian.db")));
            Assert.Equal("created", SiteManager.Instance.Retrieve("CREATED").SiteName);
            Assert.Null(SiteManager.Instance.Retrieve("missing"));
        }

        [Fact]
        public void Manager_PagesSortsCountsAndRejectsABadWhere()
        {
            WebHost.SetUp.Run(Manager_PagesSortsCountsAndRejectsABadWhereInWeb);
        }

        private static void Manager_PagesSortsCountsAndRejectsABadWhereInWeb()
        {
            for (int i = 0; i < 5; i++)
                EventLogManager.Instance.WriteEntry("paging-test", EventLogType.Information, "E" + i, null, "entry " + i);
            var page = EventLogManager.Instance.RetrievePageForObjectDataSource("Source = 'paging-test'", "Event DESC", 2, 2);
            Assert.Equal(new[] { "E2", "E1" }, page.Select(e => e.Event).ToArray());
            Assert.Equal(5, EventLogManager.Instance.GetTotalCount());
            Assert.Empty(EventLogManager.Instance.RetrieveQuery("Source = 'no such source'"));
            Assert.Throws<ORMapperException>(() => EventLogManager.Instance.RetrieveQuery("Source = = 'x'"));
            Assert.Equal(5, EventLogManager.Instance.Delete("Source = 'paging-test'"));
        }

        [Fact]
        public void Membership_UsersBelongToTheirSite()
        {
            WebHost.SetUp.Run(Membership_UsersBelongToTheirSiteInWeb);
        }

        private static void Membership_UsersBelongToTheirSiteInWeb()
        {
            InSite("alpha");
            MembershipUser created = Membership.CreateUser("anna", "secret1", "anna@example.com");
            Assert.True(Membership.ValidateUser("anna", "secret1"));
            Assert.False(Membership.ValidateUser("anna", "wrong"));
            Roles.AddUserToRole("anna", "SiteOwners");
            Assert.True(Roles.IsUserInRole("anna", "SiteOwners"));
            User user = (User)Membership.GetUser("anna");
            Assert.Equal(created.ProviderUserKey, user.UserID);
            Assert.Equal("alpha", user.SiteName);
            Assert.True(user.IsSiteOwner());
            Assert.Equal("secret1", user.GetPassword());

            InSite("beta");
            Assert.Null(Membership.GetUser("anna"));
            Assert.False(Membership.ValidateUser("anna", "secret1"));
            Assert.Equal(new[] { "anna" }, ((MediaLibrarianRoleProvider)Roles.Provider).GetUsersInRole("SiteOwners", "alpha"));
            Assert.Equal("anna", SecurityHelper.GetSiteOwnerName("alpha"));
            Assert.Throws<MembershipCreateUserException>(() => { InSite("alpha"); Membership.CreateUser("ANNA", "secret2"); });
        }

        [Fact]
        public void SecurityHelper_ApprovingAUserMailsTheApproval()
        {
            WebHost.SetUp.Run(SecurityHelper_ApprovingAUserMailsTheApprovalInWeb);
        }

        private static void SecurityHelper_ApprovingAUserMailsTheApprovalInWeb()
        {
            InSite("gamma");
            Membership.CreateUser("bert", "secret1", "bert@example.com");
            User user = (User)Membership.GetUser("bert");
            SecurityHelper.BlockUser(user);
            Assert.False(Membership.ValidateUser("bert", "secret1"));
            SecurityHelper.ApproveUser(user, new SiteHelper("gamma"));
            Assert.True(Membership.ValidateUser("bert", "secret1"));
            string mail = Mails.Find(HttpContext.Current.Server.MapPath("~/App_Data/Mail"), "To: bert@example.com");
            Assert.NotNull(mail);
            Assert.Contains("your membership of gamma has been approved", mail);
            Assert.Contains("http://127.0.0.1:8080/gamma/ChangePassword.aspx", mail);
        }

        [Fact]
        public void StateHelper_ReadsTheUserOfTheQueryAndIgnoresABadId()
        {
            WebHost.SetUp.Run(StateHelper_ReadsTheUserOfTheQueryAndIgnoresABadIdInWeb);
        }

        private static void StateHelper_ReadsTheUserOfTheQueryAndIgnoresABadIdInWeb()
        {
            InSite("delta");
            object id = Membership.CreateUser("carl", "secret1").ProviderUserKey;
            HttpContext.Current = InProcessHost.NewContext("/Default.aspx?uid=" + id, new StringWriter());
            InSite("delta");
            Assert.Equal("carl", StateHelper.GetCurrentUser().UserName);

            HttpContext.Current = InProcessHost.NewContext("/Default.aspx?uid=not-a-guid", new StringWriter());
            Assert.Null(StateHelper.GetCurrentUser());
            Assert.Equal(Guid.Empty, StateHelper.GetQueryParameterAsGuid(Constants.CHUserGuid));
        }
    }
}
