/*
 * Hooks the ASP.NET application and request lifecycle. At start it installs a browser-capabilities
 * provider, creates one workflow runtime kept in application state under
 * "GlobalSynchronousWorkflowRuntime", and schedules jobs when they are enabled; at end that same
 * runtime is read back and terminated. Per request, BeginRequest sends pages to setup until setup
 * has run, AuthorizeRequest rejects signed-in users of another site, PreRequestHandlerExecute sets
 * the UI culture, and EndRequest rewrites ReturnUrl in redirects. Unhandled errors are emailed
 * when configured.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using System.Web.Compilation;
using System.Workflow.Runtime;
using MediaLibrarian.Workflows;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

namespace ASP
{
    
    
    /// <summary>
    /// ASP.NET binds the Application_* and Session_* methods below to lifecycle events by their
    /// names.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : HttpApplication
    {
        
        /// <summary>
        /// Static flag that the constructor sets on the first instance; that check is the only
        /// place it is read.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Static readonly, so a change to this setting is seen only after the application
        /// restarts.
        /// </summary>
        public static readonly bool EmailErrors = ConfigHelper.GetAppSettingOrDefaultBool("MediaLibrarian.Application.EmailErrors", false);
        /// <summary>
        /// Recipient passed to the error mailer; it is used only when EmailErrors is true.
        /// </summary>
        public static readonly string EmailErrorsTo = ConfigHelper.GetAppSettingOrDefault("MediaLibrarian.Application.EmailErrorsTo", string.Empty);

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global_asax()
        {
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        private void Application_BeginRequest(object sender, EventArgs e)
        {
            var httpApplciation = (HttpApplication)sender;
            var httpContext = httpApplciation.Context;
            // Paths are lowercased before testing, so "Page.ASPX" also counts as a page.
            var isAspx = httpContext.Request.AppRelativeCurrentExecutionFilePath.ToLower().EndsWith(".aspx");
            // The prefix is lowercased too, so the setup folder matches in any letter case.
            var isInSetupFolder = Request.AppRelativeCurrentExecutionFilePath.ToLower().StartsWith("~/Root/Setup".ToLower());
		    // Uses the full path, so a login.aspx in any folder is exempt.
		    var isLoginPage = Request.Path.ToLower().EndsWith("login.aspx");

            // Until setup has run, only .aspx requests are redirected, so images and scripts still
            // load. Example: "~/Default.aspx" goes to "~/Root/Setup/", while
            // "~/Root/Setup/Step1.aspx" does not.
            if (!ConfigHelper.SetupRun)
            {
                if (isAspx && !isInSetupFolder && !isLoginPage)
                {
                    // Passing true ends the response here, so no later handler runs.
                    Response.Redirect("~/Root/Setup/", true);
                }
            }
        }
        
        private void Application_Start(object sender, EventArgs e)
        {
            System.Web.Configuration.HttpCapabilitiesBase.BrowserCapabilitiesProvider = new ApplicationBrowserCapabilitiesProvider();
            var runtime = WorkflowHelper.Instance.CreateDefaultRuntime();
            // Kept in application state so Application_End can find and terminate this same
            // instance.
            Application["GlobalSynchronousWorkflowRuntime"] = runtime;

            if (ConfigHelper.Jobs.Enable)
            {
                JobsManager.Instance.ScheduleJobs();
            }
        }
        
        private void Application_End(object sender, EventArgs e)
        {
            // The "as" cast gives null when the key is missing or holds another type, and then
            // nothing is terminated.
            var runtime = Application["GlobalSynchronousWorkflowRuntime"] as WorkflowRuntime;
            if (runtime != null)
            {
                WorkflowHelper.Instance.TerminateDefaultRuntime(runtime);
            }
        }
        
        private void Application_Error(object sender, EventArgs e)
        {
            if (EmailErrors)
            {
                var smtpClient = new MediaLibrarianSmtpClient();
                smtpClient.EmailLastErrorDetails(Context, EmailErrorsTo);
            }
        }
        
        private void Application_AuthorizeRequest(object sender, EventArgs e)
        {
            var httpApplciation = (HttpApplication)sender;
            var httpContext = httpApplciation.Context;
            // Anonymous requests skip the site check entirely.
            if (
                !httpContext.Request.IsAuthenticated
                    )
            {
                return;
            }

            var isAspx = httpContext.Request.AppRelativeCurrentExecutionFilePath.ToLower().EndsWith(".aspx");
            var isHtm = httpContext.Request.AppRelativeCurrentExecutionFilePath.ToLower().EndsWith(".htm");
            var isRoot = httpContext.Request.AppRelativeCurrentExecutionFilePath.ToLower().StartsWith("~/" + "Root".ToLower());
            // Only .aspx pages outside "~/root" are checked. Example: "~/Root/Admin.aspx" passes
            // unchecked, while "~/Library/List.aspx" is checked.
            if (
               isHtm
                || !isAspx
                || isRoot
                )
            {
                return;
            }

            var currentUser = SecurityHelper.GetCurrentUser();

            // A null user or a master user is not tied to one site, so neither is checked.
            if (
                currentUser == null
                || currentUser.IsMaster
                )
            {
                return;
            }

            var siteName = MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName();
            // Site names are compared ignoring case. A mismatch sets 401 and ends the request, so
            // the page handler does not run.
            if (string.Compare(currentUser.SiteName, siteName, true) != 0)
            {
                httpContext.Response.StatusCode = 401;
                httpApplciation.CompleteRequest();
            }
        }
        
        private void Session_Start(object sender, EventArgs e)
        {
        }
        
        private void Session_End(object sender, EventArgs e)
        {
        }

        protected ProfileCommon Profile
        {
            get
            {
                return ((ProfileCommon)(this.Context.Profile));
            }
        }

        protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            // The HttpRequest indexer searches the query string, form, cookies and server
            // variables in turn.
            var lang = Context.Request["uiculture"];
            if (!string.IsNullOrEmpty(lang))
            {
                // An unknown culture name throws inside the try and is ignored, so the thread
                // keeps its current UI culture.
                try
                {
                    var ci = System.Globalization.CultureInfo.CreateSpecificCulture(lang);
                    // Only the UI culture changes; number and date formatting still follow
                    // CurrentCulture.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                }
                catch
                {
                }
            }
        }

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
            // Non-empty only when this request issued a redirect.
            string redirect = Response.RedirectLocation;

            if (!string.IsNullOrEmpty(redirect))
            {
                // Redirects from a request whose URL already carries ReturnUrl are left as they
                // are.
                if (!Request.RawUrl.Contains("ReturnUrl="))
                {
                    // The pattern is "ReturnUrl=", then the application root such as "/", then the
                    // site-name expression; the root is inserted without regex escaping.
                    string expression = string.Format("ReturnUrl={0}{1}",
                                                      VirtualPathUtility.ToAbsolute("~/"),
                                                      MediaLibrarianCore.Helpers.RegExHelper.Expressions.Expression_ExtractSiteNameFromURL);

                    // The redirect is URL-decoded before matching, so the pattern sees a plain
                    // ReturnUrl. The captured "sn" group is re-encoded and moved into its own sn
                    // parameter, leaving ReturnUrl empty. A redirect the pattern doesn't match
                    // keeps its location as it was, encoded.
                    if (Regex.IsMatch(HttpUtility.UrlDecode(redirect), expression, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                        Response.RedirectLocation = Regex.Replace(
                            HttpUtility.UrlDecode(redirect),
                            expression,
                            m => string.Format("ReturnUrl=&sn={0}", HttpUtility.UrlEncode(m.Groups["sn"].Value)),
                            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                }
            }
		}
    }
}

namespace __ASP
{
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_global_asax
    {
        private FastObjectFactory_app_global_asax()
        {
        }

        /// <summary>
        /// Creates the application instance through its parameterless constructor.
        /// </summary>
        private static object Create_ASP_global_asax()
        {
            return new ASP.global_asax();
        }
    }
}
