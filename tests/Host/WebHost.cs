using System;
using System.IO;
using System.Web.Hosting;
using Xunit;

namespace MediaLibrarian.Tests.Host
{
    /// <summary>
    /// One copy of web/ in a temporary folder, hosted in-process for the whole test run: the
    /// host's assembly (this one) and the test dlls are copied into its bin/.
    /// </summary>
    public static class WebHost
    {
        private static readonly object _lock = new object();
        private static InProcessHost _host;

        public static string PhysicalRoot { get; private set; }

        public static InProcessHost Host
        {
            get
            {
                lock (_lock)
                {
                    if (_host == null)
                    {
                        Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
                        string web = FindWebRoot();
                        PhysicalRoot = Path.Combine(Path.GetTempPath(), "ml-web-" + Guid.NewGuid().ToString("N"));
                        CopyDirectory(web, PhysicalRoot);
                        CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "web"), PhysicalRoot);
                        foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                            File.Copy(dll, Path.Combine(PhysicalRoot, "bin", Path.GetFileName(dll)), true);
                        _host = (InProcessHost)ApplicationHost.CreateApplicationHost(typeof(InProcessHost), "/", PhysicalRoot);
                    }
                    return _host;
                }
            }
        }

        /// <summary>Runs static test code inside the web app with a request context.</summary>
        public static void Run(Action code, string path = "/Default.aspx")
        {
            string failure = Host.Run(code, path);
            if (failure != null)
                Assert.Fail(failure);
        }

        public static HostResponse Get(string path, string query = "")
        {
            return Host.Process(new HostRequest { Path = path, Query = query });
        }

        private static string FindWebRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "web", "Web.config")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            if (dir == null)
                throw new DirectoryNotFoundException("web/Web.config not found above " + AppDomain.CurrentDomain.BaseDirectory);
            return Path.Combine(dir, "web");
        }

        private static void CopyDirectory(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(from))
                CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
