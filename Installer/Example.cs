// The README's example: runs the installer helpers that work on this machine against a copy of
// web/Web.config, inside an ASP.NET host of that copy (the helpers open the site's Web.config the
// way ASP.NET maps it). Each Web.config change runs in a host of its own: Mono's configuration
// system, saving a second time in one application domain, drops the sections it didn't change.
// Build and run it as the README shows.
using System;
using System.IO;
using System.Web.Hosting;
using MediaLibrarian.Installer;

public class InstallerExample : MarshalByRefObject
{
    public static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[0]);
        ((InstallerExample)ApplicationHost.CreateApplicationHost(typeof(InstallerExample), "/", root)).AdjustRootSiteURL();
        Console.Write(((InstallerExample)ApplicationHost.CreateApplicationHost(typeof(InstallerExample), "/", root)).Run(root));
    }

    public void AdjustRootSiteURL()
    {
        InstallHelper.AdjustRootSiteURL("http://portal.example/", "Default Web Site", "");
    }

    public string Run(string root)
    {
        var output = new StringWriter();
        InstallHelper.AdjustConnectionString(@"(local)\SQLEXPRESS", InstallHelper.GetDatabaseNameForSite("my-portal.com"), "Default Web Site", "");
        string domain, user;
        InstallHelper.ParseUserName(@"OFFICE\anna", out domain, out user);
        output.WriteLine("database name for my-portal.com: {0}", InstallHelper.GetDatabaseNameForSite("my-portal.com"));
        output.WriteLine(@"OFFICE\anna: domain {0}, user {1}", domain, user);
        output.WriteLine("shortcut: {0}", File.ReadAllText(InstallHelper.CreateInternetShortcut(root, "Portal", "http://portal.example/")).Trim());
        foreach (string line in File.ReadAllLines(Path.Combine(root, "Web.config")))
            if (line.Contains("RootSite.URL") || line.Contains("connectionString="))
                output.WriteLine("Web.config: {0}", line.Trim());
        return output.ToString();
    }
}
