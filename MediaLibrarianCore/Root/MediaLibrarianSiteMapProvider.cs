using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Xml;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The portal's site map, read from an XML site map file (attribute siteMapFile, ~/Web.sitemap
    /// by default) whose nodes the root setup may change. A node's key is its URL, so it stays the
    /// same when the map is built again. A change is written to the file and the map is built again
    /// from it on its next use. With enableLocalization, a node's title and description come from
    /// the site map's resources (Resources.Web.sitemap, "{resourceKey}.title") in the UI culture.
    /// </summary>
    public class MediaLibrarianSiteMapProvider : StaticSiteMapProvider
    {
        private const string SiteMapNamespace = "http://schemas.microsoft.com/AspNet/SiteMap-File-1.0";
        private readonly object _syncLock = new object();
        private string _siteMapFile = "~/Web.sitemap";
        private SiteMapNode _rootNode;

        public override void Initialize(string name, NameValueCollection attributes)
        {
            if (attributes != null && !String.IsNullOrEmpty(attributes["siteMapFile"]))
                _siteMapFile = attributes["siteMapFile"];
            base.Initialize(name, attributes);
            ResourceKey = VirtualPathUtility.GetFileName(_siteMapFile);
        }

        public override SiteMapNode BuildSiteMap()
        {
            lock (_syncLock)
            {
                if (_rootNode != null)
                    return _rootNode;
                XmlElement siteMap = load().DocumentElement;
                EnableLocalization = String.Compare(siteMap.GetAttribute("enableLocalization"), "true", true) == 0;
                foreach (XmlNode child in siteMap.ChildNodes)
                    if (child is XmlElement)
                        return addNode((XmlElement)child, null);
                throw new InvalidOperationException(String.Format("The site map '{0}' has no root node.", _siteMapFile));
            }
        }

        public override SiteMapNode FindSiteMapNodeFromKey(string key)
        {
            // Mono's StaticSiteMapProvider looks keys up without building the map first.
            BuildSiteMap();
            return base.FindSiteMapNodeFromKey(key);
        }

        protected override SiteMapNode GetRootNodeCore()
        {
            return BuildSiteMap();
        }

        protected override void Clear()
        {
            lock (_syncLock)
            {
                _rootNode = null;
                base.Clear();
            }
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
                XmlDocument document = load();
                XmlElement element = null;
                foreach (XmlElement candidate in document.GetElementsByTagName("siteMapNode", SiteMapNamespace))
                    if (String.Compare(resolve(candidate.GetAttribute("url")), key, true) == 0)
                        element = candidate;
                if (element == null)
                    throw new ArgumentException(String.Format("No node of the site map '{0}' has the URL '{1}'.", _siteMapFile, key), "key");
                setAttribute(element, "url", String.IsNullOrEmpty(url) ? null : VirtualPathUtility.ToAppRelative(url));
                setAttribute(element, "title", title);
                if (description != null)
                    setAttribute(element, "description", description);
                setAttribute(element, "roles", roles);
                setAttribute(element, "resourceKey", resourceKey);
                document.Save(HostingEnvironment.MapPath(_siteMapFile));
                Clear();
            }
        }

        private XmlDocument load()
        {
            var document = new XmlDocument();
            document.Load(HostingEnvironment.MapPath(_siteMapFile));
            return document;
        }

        private SiteMapNode addNode(XmlElement element, SiteMapNode parentNode)
        {
            string url = resolve(element.GetAttribute("url"));
            var roles = new List<string>();
            foreach (string role in element.GetAttribute("roles").Split(',', ';'))
                if (role.Trim().Length > 0)
                    roles.Add(role.Trim());
            var attributes = new NameValueCollection();
            foreach (XmlAttribute attribute in element.Attributes)
                attributes[attribute.Name] = attribute.Value;
            string resourceKey = element.GetAttribute("resourceKey");
            var node = new LocalizedSiteMapNode(this, url ?? Guid.NewGuid().ToString(), url, element.GetAttribute("title"), element.GetAttribute("description"),
                                       roles, attributes, null, resourceKey.Length > 0 ? resourceKey : null);
            // AddNode looks the URL up in the map, which builds it: the root is set first.
            if (parentNode == null)
                _rootNode = node;
            AddNode(node, parentNode);
            foreach (XmlNode child in element.ChildNodes)
                if (child is XmlElement)
                    addNode((XmlElement)child, node);
            return node;
        }

        /// <summary>
        /// The absolute URL of a site map URL ("~/Root/Default.aspx" gives "/Root/Default.aspx" for
        /// an application at "/"); null for none.
        /// </summary>
        private static string resolve(string url)
        {
            if (String.IsNullOrEmpty(url))
                return null;
            return url.StartsWith("~/") ? VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath) + url.Substring(2) : url;
        }

        private sealed class LocalizedSiteMapNode : SiteMapNode
        {
            public LocalizedSiteMapNode(SiteMapProvider provider, string key, string url, string title, string description,
                                        IList roles, NameValueCollection attributes, NameValueCollection explicitResourceKeys, string implicitResourceKey)
                : base(provider, key, url, title, description, roles, attributes, explicitResourceKeys, implicitResourceKey)
            {
            }

            public override string Title
            {
                get { return getResource("title") ?? base.Title; }
                set { base.Title = value; }
            }

            public override string Description
            {
                get { return getResource("description") ?? base.Description; }
                set { base.Description = value; }
            }

            private string getResource(string attribute)
            {
                if (!Provider.EnableLocalization || String.IsNullOrEmpty(ResourceKey))
                    return null;
                return global::Resources.Web.sitemap.ResourceManager.GetString(ResourceKey + "." + attribute, Thread.CurrentThread.CurrentUICulture);
            }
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
