using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Xml;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A category of the classified ads.
    /// </summary>
    public class ClassifiedCategory
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The categories of the classified ads, a tree kept in an XML file: &lt;Categories&gt;
    /// holding &lt;Category ID="n" Name="..."&gt; elements, which may hold others. The root setup
    /// edits the file; it is read once until it changes.
    /// </summary>
    public sealed class ClassifiedCategoryManager
    {
        private readonly string _xmlFilePath;

        public ClassifiedCategoryManager(string xmlFilePath)
        {
            if (String.IsNullOrEmpty(xmlFilePath)) throw new ArgumentNullException("xmlFilePath", "xmlFilePath can't be null");
            _xmlFilePath = xmlFilePath;
        }

        /// <summary>
        /// The physical path of the categories file.
        /// </summary>
        public string XmlFilePath
        {
            get { return _xmlFilePath; }
        }

        /// <summary>
        /// The category with the ID, at any depth; null when there is none.
        /// </summary>
        public ClassifiedCategory RetrieveCached(int categoryID)
        {
            string key = "ClassifiedCategoryManager:" + _xmlFilePath;
            var categories = HttpRuntime.Cache[key] as Dictionary<int, ClassifiedCategory>;
            if (categories == null)
            {
                categories = load();
                HttpRuntime.Cache.Insert(key, categories, new CacheDependency(_xmlFilePath));
            }
            ClassifiedCategory category;
            return categories.TryGetValue(categoryID, out category) ? category : null;
        }

        private Dictionary<int, ClassifiedCategory> load()
        {
            var categories = new Dictionary<int, ClassifiedCategory>();
            if (!File.Exists(_xmlFilePath))
                return categories;
            XmlDocument document = new XmlDocument();
            document.Load(_xmlFilePath);
            foreach (XmlElement element in document.SelectNodes("//Category"))
            {
                int id;
                if (Int32.TryParse(element.GetAttribute("ID"), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    categories[id] = new ClassifiedCategory { ID = id, Name = element.GetAttribute("Name") };
            }
            return categories;
        }
    }
}
