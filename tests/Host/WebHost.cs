using System;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using Xunit;

namespace MediaLibrarian.Tests.Host
{
    /// <summary>
    /// A copy of web/ in a temporary folder, hosted in-process for the whole test run: the
    /// host's assembly (this one) and the test dlls are copied into its bin/. SetUp is a copy
    /// whose Web.config says setup has run; NotSetUp is one as shipped.
    /// </summary>
    public class WebHost
    {
        private static readonly Lazy<WebHost> _setUp = new Lazy<WebHost>(() => new WebHost(true));
        private static readonly Lazy<WebHost> _notSetUp = new Lazy<WebHost>(() => new WebHost(false));
        private static readonly Lazy<WebHost> _withJobs = new Lazy<WebHost>(() => new WebHost(true, true));

        public static WebHost SetUp { get { return _setUp.Value; } }
        public static WebHost NotSetUp { get { return _notSetUp.Value; } }
        /// <summary>A SetUp copy whose jobs are enabled, each to run every minute.</summary>
        public static WebHost WithJobs { get { return _withJobs.Value; } }

        /// <summary>A SetUp copy of the caller's own, for a test that ends the application or leaves data others count.</summary>
        public static WebHost NewSetUp() { return new WebHost(true); }

        private readonly InProcessHost _host;

        /// <summary>Where the SetUp copy mails its errors.</summary>
        public const string ErrorsTo = "errors@localhost";

        public string PhysicalRoot { get; private set; }

        private WebHost(bool setupRun, bool jobsEnabled = false)
        {
            Environment.SetEnvironmentVariable("MONO_MANAGED_WATCHER", "disabled");
            PhysicalRoot = Path.Combine(Path.GetTempPath(), "ml-web-" + Guid.NewGuid().ToString("N"));
            CopyDirectory(FindWebRoot(), PhysicalRoot);
            CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "web"), PhysicalRoot);
            foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(dll, Path.Combine(PhysicalRoot, "bin", Path.GetFileName(dll)), true);
            string config = Path.Combine(PhysicalRoot, "Web.config");
            string text = File.ReadAllText(config);
            text = text.Replace("<appSettings>", "<appSettings><add key=\"Test.On\" value=\"true\" /><add key=\"Test.AlsoOn\" value=\"true\" /><add key=\"Test.Off\" value=\"false\" />");
            if (setupRun)
                text = text.Replace("key=\"MediaLibrarian.SetupRun\" value=\"false\"", "key=\"MediaLibrarian.SetupRun\" value=\"true\"")
                    .Replace("key=\"MediaLibrarian.Application.EmailErrors\" value=\"false\"", "key=\"MediaLibrarian.Application.EmailErrors\" value=\"true\"")
                    .Replace("key=\"MediaLibrarian.Application.EmailErrorsTo\" value=\"\"", "key=\"MediaLibrarian.Application.EmailErrorsTo\" value=\"" + ErrorsTo + "\"");
            if (jobsEnabled)
                text = text.Replace("key=\"MediaLibrarian.Jobs.Enable\" value=\"false\"", "key=\"MediaLibrarian.Jobs.Enable\" value=\"true\"")
                    .Replace("<appSettings>", "<appSettings>" + String.Concat(typeof(JobsManager).Assembly.GetTypes()
                        .Where(t => typeof(Quartz.IJob).IsAssignableFrom(t) && !t.IsAbstract)
                        .Select(t => "<add key=\"MediaLibrarian.Jobs." + t.Name + ".IntervalInMinutes\" value=\"1\" />")));
            File.WriteAllText(config, text);
            _host = (InProcessHost)ApplicationHost.CreateApplicationHost(typeof(InProcessHost), "/", PhysicalRoot);
        }

        /// <summary>Runs static test code inside the web app with a request context.</summary>
        public void Run(Action code, string path = "/Default.aspx")
        {
            string failure = _host.Run(code, path);
            if (failure != null)
                Assert.Fail(failure);
        }

        /// <summary>
        /// The collection of the tests that end an application: it runs alone, after the others, as Mono
        /// may crash unloading a domain while requests run in the other hosts.
        /// </summary>
        public const string UnloadsCollection = "Ends an application";

        /// <summary>
        /// Runs test code whose request ends the application (HttpRuntime.UnloadAppDomain) on a thread
        /// of its own, and returns once the application's AppDomain is gone: Mono aborts the threads
        /// that have been in a domain it unloads, and this keeps that off the other tests' threads.
        /// </summary>
        public void RunToUnload(Action code)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo failure = null;
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    code();
                    for (DateTime end = DateTime.Now.AddMinutes(1); DateTime.Now < end; System.Threading.Thread.Sleep(100))
                        _host.Run(() => { }, "/");
                    throw new TimeoutException("the application was not unloaded");
                }
                catch (AppDomainUnloadedException) { }
                catch (System.Threading.ThreadAbortException) { System.Threading.Thread.ResetAbort(); }
                catch (Exception ex) { failure = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex); }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                failure.Throw();
        }

        public HostResponse Get(string path, string query = "")
        {
            return _host.Process(new HostRequest { Path = path, Query = query });
        }

        public HostResponse Process(HostRequest request)
        {
            return _host.Process(request);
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
            // the site's own database and mails stay behind: every copy starts empty
            foreach (string file in Directory.GetFiles(from))
                if (!file.EndsWith(".db"))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "Mail")
                    CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    [CollectionDefinition(WebHost.UnloadsCollection, DisableParallelization = true)]
    public class UnloadsCollectionDefinition
    {
    }
}
