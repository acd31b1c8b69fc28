using System.Web;
using System.Web.Configuration;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Makes the control adapters of App_Browsers apply. Mono works the browser definitions out
    /// (with their adapters) but its default capabilities provider copies only the capabilities
    /// into the request's HttpBrowserCapabilities, so Request.Browser.Adapters stays empty; this
    /// provider hands on the worked-out capabilities themselves.
    /// </summary>
    public class AppBrowsersModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            if (!(HttpCapabilitiesBase.BrowserCapabilitiesProvider is AppBrowsersCapabilitiesProvider))
                HttpCapabilitiesBase.BrowserCapabilitiesProvider = new AppBrowsersCapabilitiesProvider();
        }

        public void Dispose()
        {
        }

        private class AppBrowsersCapabilitiesProvider : HttpCapabilitiesProvider
        {
            public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
            {
                return (HttpBrowserCapabilities)HttpCapabilitiesBase.GetConfigCapabilities(null, request);
            }
        }
    }
}
