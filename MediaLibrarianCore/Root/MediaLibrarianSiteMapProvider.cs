using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.Hosting;
using System.Xml;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The portal's site map: the XML site map file (attribute siteMapFile, ~/Web.sitemap by
    /// default) whose nodes the root setup may change. A change is written to the file and the map
    /// is built again from it on the next use.
    /// </summary>
    public class MediaLibrarianSiteMapProvider : XmlSiteMapProvider
    {
        private const string SiteMapNamespace = "http://schemas.microsoft.com/AspNet/SiteMap-File-1.0";
        private readonly object _syncLock = new object();
        private string _siteMapFile = "~/Web.sitemap";

        public override void Initialize(string name, NameValueCollection attributes)
        {
            if (attributes != null && !String.IsNullOrEmpty(attributes["siteMapFile"]))
                _siteMapFile = attributes["siteMapFile"];
            base.Initialize(name, attributes);
        }

        /// <summary>
        /// Changes the node whose URL is the key: its URL, title, roles (comma separated) and
        /// resource key; a null or empty value removes the attribute. A null description leaves the
        /// node's description as it is.
        /// </summary>
        public void UpdateNode(string key, string description, string title, string url, string roles, string resourceKey)
        {
            if (String.IsNullOrEmpty(key)) throw new ArgumentNullException("key", "key can't be null");
            lock (_syncLock)
            {
                string path = HostingEnvironment.MapPath(_siteMapFile);
                var document = new XmlDocument();
                document.Load(path);
                XmlElement element = findElement(document, key);
                if (element == null)
                    throw new ArgumentException(String.Format("No node of the site map '{0}' has the URL '{1}'.", _siteMapFile, key), "key");
                setAttribute(element, "url", String.IsNullOrEmpty(url) ? null : VirtualPathUtility.ToAppRelative(url));
                setAttribute(element, "title", title);
                if (description != null)
                    setAttribute(element, "description", description);
                setAttribute(element, "roles", roles);
                setAttribute(element, "resourceKey", resourceKey);
                document.Save(path);
                Clear();
            }
        }

        private static XmlElement findElement(XmlDocument document, string key)
        {
            foreach (XmlElement element in document.GetElementsByTagName("siteMapNode", SiteMapNamespace))
            {
                string url = element.GetAttribute("url");
                if (url.Length > 0 && String.Compare(VirtualPathUtility.ToAbsolute(url), key, true) == 0)
                    return element;
            }
            return null;
        }

        private static void setAttribute(XmlElement element, string name, string value)
        {
            if (String.IsNullOrEmpty(value))
                element.RemoveAttribute(name);
            else
                element.SetAttribute(name, value);
        }
    }
}
