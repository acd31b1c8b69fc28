/// <summary>
///Proxy for json/jsonp calls from JavaScript
/// </summary>
using System;    
using System.Web;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Services;
using MediaLibrarianCore;
using MediaLibrarianWeb;
using PrinoRen;
using MediaLibrarianWeb.CustomWebControls;
using System.Net;

/// <summary>
/// Script-callable service with GET endpoints that fetch a remote URL's text, keep it in the
/// ASP.NET cache keyed by the URL, and mark the response publicly cacheable for the same number of
/// minutes.
/// </summary>
[WebService(Namespace = "http://www.zalnoro.com/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[ScriptService]
public class Proxy : System.Web.Services.WebService
{

    public Proxy()
    {

    }


    [WebMethod]
    [ScriptMethod(UseHttpGet = true)]
    public string GetString(string url, int cacheDuration)
    {
        Uri uri;
        // Relative URLs and schemes other than http and https, such as file or ftp, are rejected
        // before any DNS lookup.
        if (!Uri.TryCreate(url, UriKind.Absolute, out uri) ||
            (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            throw new ArgumentException("Only absolute http or https URLs are supported.", "url");
        }
        // Hosts of this machine or of a private network aren't fetched for a caller.
        if (Array.Exists(Dns.GetHostAddresses(uri.DnsSafeHost), isInternalAddress))
        {
            // One resolved address in a blocked range is enough to reject the URL, even if its
            // other addresses are public; this check runs on every call, cache hits included.
            throw new ArgumentException("Addresses of this machine or of a private network are not fetched.", "url");
        }

        // The key is the raw url string, so spellings of one address that differ as strings are
        // cached separately; an empty cached string counts as a miss and is downloaded again.
        string content = Context.Cache[url] as string;

        if (!string.IsNullOrEmpty(content))
        {
            CacheResponse(cacheDuration);
            return content;
        }

        using (var client = new WebClient())
        {
            content = client.DownloadString(uri);
            // Sliding expiration: each cache read within cacheDuration minutes pushes expiry
            // further out; e.g. 10 keeps an entry alive while it is requested at least every 10
            // minutes.
            Context.Cache.Insert(url, content, null, Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(cacheDuration));
            CacheResponse(cacheDuration);

            return content;
        }
    }

    [WebMethod]
    [ScriptMethod(UseHttpGet = true, ResponseFormat = ResponseFormat.Xml)]
    public string GetXml(string url, int cacheDuration)
    {
        // Fetches and caches exactly as GetString does; only the response format differs, XML
        // instead of the script service's JSON default.
        return GetString(url, cacheDuration);
    }

    private static bool isInternalAddress(IPAddress address)
    {
        if (address.IsIPv4MappedToIPv6)
            address = address.MapToIPv4();
        // The IPv4 test below matches 172.16/12 with (bytes[1] & 0xf0) == 16: 172.31.x.x passes
        // (31 & 0xf0 = 16) but 172.32.x.x does not (32 & 0xf0 = 32).
        byte[] bytes = address.GetAddressBytes();
        // (bytes[0] & 0xfe) == 0xfc matches fc00::/7; e.g. fd12:: has first byte 0xfd, and 0xfd &
        // 0xfe = 0xfc.
        if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            return IPAddress.IsLoopback(address) || address.IsIPv6LinkLocal || address.IsIPv6SiteLocal || (bytes[0] & 0xfe) == 0xfc || address.Equals(IPAddress.IPv6Any);
        // 0/8, 10/8, 127/8, 169.254/16, 172.16/12, 192.168/16
        return bytes[0] == 0 || bytes[0] == 10 || bytes[0] == 127 || (bytes[0] == 169 && bytes[1] == 254)
            || (bytes[0] == 172 && (bytes[1] & 0xf0) == 16) || (bytes[0] == 192 && bytes[1] == 168);
    }

    /// <summary>
    /// Sets both Expires and max-age to now plus the duration, so a duration of 0 gives a response
    /// that is already expired.
    /// </summary>
    private void CacheResponse(int durationInMinutes)
    {
        var duration = TimeSpan.FromMinutes(durationInMinutes);
        HttpContext.Current.Response.Cache.SetCacheability(HttpCacheability.Public);
        HttpContext.Current.Response.Cache.SetExpires(DateTime.Now.Add(duration));
        HttpContext.Current.Response.Cache.AppendCacheExtension("must-revalidate, proxy-revalidate");
        HttpContext.Current.Response.Cache.SetMaxAge(duration);
    }

}
