using System;
using System.Collections.Generic;
using System.IO;
using MediaLibrarian.Installer;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The installer helpers that run on this machine.
    /// </summary>
    public class InstallerTests
    {
        [Fact]
        public void DatabaseName_IsMadeFromTheSiteName()
        {
            Assert.Equal("MyportalDB", InstallHelper.GetDatabaseNameForSite("my-portal.com"));
            Assert.Equal("Shop.example.ukDB", InstallHelper.GetDatabaseNameForSite("shop.example.uk"));
            Assert.Equal(InstallHelper.DefaultDBName, InstallHelper.GetDatabaseNameForSite("!!!"));
            Assert.Throws<ArgumentNullException>(() => InstallHelper.GetDatabaseNameForSite(""));
        }

        [Fact]
        public void UserName_SplitsIntoDomainAndUser()
        {
            string domain, user;
            InstallHelper.ParseUserName(@"OFFICE\anna", out domain, out user);
            Assert.Equal(new[] { "OFFICE", "anna" }, new[] { domain, user });
            InstallHelper.ParseUserName("bob", out domain, out user);
            Assert.Equal(new[] { "", "bob" }, new[] { domain, user });
        }

        [Fact]
        public void InternetShortcut_GetsTheUrlExtensionOnce()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ml-shortcut-" + Guid.NewGuid().ToString("N"));
            string file = InstallHelper.CreateInternetShortcut(folder, "Portal", "http://portal.example/");
            Assert.Equal(Path.Combine(folder, "Portal.url"), file);
            Assert.Contains("URL=http://portal.example/", File.ReadAllText(file));
            Assert.Equal(Path.Combine(folder, "Home.URL"), InstallHelper.CreateInternetShortcut(folder, "Home.URL", "http://x/"));
        }

        [Fact]
        public void ServerBindings_ParseAndPreferTheOneWithoutHostHeader()
        {
            var bindings = new List<ServerBinding> { ServerBinding.Parse("10.0.0.1:8080:portal.example"), ServerBinding.Parse(":80:") };
            Assert.Equal(8080, bindings[0].TCPPort);
            Assert.Throws<InvalidOperationException>(() => ServerBinding.Parse("80"));
            Assert.Equal("http://" + Environment.MachineName, ServerBinding.GetWebsiteAddress(bindings));
        }
    }
}
