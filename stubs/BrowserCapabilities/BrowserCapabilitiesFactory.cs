// Stands in for System.Web.Configuration.BrowserCapabilitiesFactory of the .NET Framework (the
// class that the compiled App_Browsers definitions derive from), which Mono's System.Web lacks.
// Only what 001's ApplicationBrowserCapabilitiesFactory overrides, and the call that runs it for a
// request: the default processing for every browser, Safari's for Safari user agents (Chrome's
// among them), then the custom capabilities.
using System.Collections;
using System.Collections.Specialized;

namespace System.Web.Configuration
{
    /// <summary>
    /// Works a request's browser capabilities and control adapters out from its headers.
    /// </summary>
    public class BrowserCapabilitiesFactory
    {
        /// <summary>
        /// Runs the browser processing that matches the request's user agent on browserCaps.
        /// </summary>
        public virtual void ConfigureBrowserCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
            DefaultProcessBrowsers(false, headers, browserCaps);
            string userAgent = headers["User-Agent"];
            if (userAgent != null && userAgent.Contains("Safari"))
                SafariProcessBrowsers(false, headers, browserCaps);
            ConfigureCustomCapabilities(headers, browserCaps);
        }

        public virtual void ConfigureCustomCapabilities(NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        protected virtual void DefaultProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        protected virtual void SafariProcessBrowsers(bool ignoreApplicationBrowsers, NameValueCollection headers, HttpBrowserCapabilities browserCaps)
        {
        }

        /// <summary>
        /// Adds the names of the headers the processing matches on.
        /// </summary>
        protected virtual void PopulateMatchedHeaders(IDictionary dictionary)
        {
            dictionary["User-Agent"] = null;
        }
    }
}
