using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    public static partial class TemplateHelper
    {
        public const string ThumbnailFileName = "Thumbnail.png";
        public const string BigThumbnailFileName = "ThumbnailBig.png";

        /// <summary>
        /// The site templates (each folder of ~/_template but Root that holds a master page), by
        /// name, and the categories their descriptions name. Every site is offered the same
        /// templates.
        /// </summary>
        public static List<SiteTemplateUI> GetAllTemplatesCached(string siteName, out List<string> categories)
        {
            return getTemplatesCached(false, out categories);
        }

        /// <summary>
        /// The root templates (the folders of ~/_template/Root) and their categories.
        /// </summary>
        public static List<SiteTemplateUI> GetAllRootTemplatesCached(out List<string> categories)
        {
            return getTemplatesCached(true, out categories);
        }

        public static string GetThumbnailAppRelativeURL(bool rootTemplate, string templateName)
        {
            return String.Format("{0}/{1}/{2}", rootTemplate ? URLs.RootTemplateFolder : TemplateFolder, templateName, ThumbnailFileName);
        }

        public static string GetBigThumbnailAppRelativeURL(bool rootTemplate, string templateName)
        {
            return String.Format("{0}/{1}/{2}", rootTemplate ? URLs.RootTemplateFolder : TemplateFolder, templateName, BigThumbnailFileName);
        }

        private static List<SiteTemplateUI> getTemplatesCached(bool rootTemplates, out List<string> categories)
        {
            string virtualFolder = rootTemplates ? URLs.RootTemplateFolder : TemplateFolder;
            string key = "TemplateHelper.Templates:" + virtualFolder;
            var cached = HttpRuntime.Cache[key] as Tuple<List<SiteTemplateUI>, List<string>>;
            if (cached == null)
            {
                string folder = HostingEnvironment.MapPath(virtualFolder);
                var templates = new List<SiteTemplateUI>();
                if (Directory.Exists(folder))
                    foreach (string templateFolder in Directory.GetDirectories(folder))
                    {
                        string name = Path.GetFileName(templateFolder);
                        if (!rootTemplates && (String.Compare(name, "Root", true) == 0 || Directory.GetFiles(templateFolder, "*.master").Length == 0))
                            continue;
                        var template = new SiteTemplateUI(name);
                        template.ThumbnailAppRelativeURL = GetThumbnailAppRelativeURL(rootTemplates, name);
                        template.BigThumbnailAppRelativeURL = GetBigThumbnailAppRelativeURL(rootTemplates, name);
                        string descriptionFile = Path.Combine(templateFolder, TemplateDescriptionHelper.FileName);
                        if (File.Exists(descriptionFile))
                            template.Description = TemplateDescriptionHelper.Parse(descriptionFile);
                        templates.Add(template);
                    }
                templates.Sort();
                List<string> allCategories = templates.Where(t => t.Description != null).SelectMany(t => t.Description.CategoriesList)
                    .Distinct().OrderBy(c => c, StringComparer.CurrentCultureIgnoreCase).ToList();
                cached = Tuple.Create(templates, allCategories);
                if (Directory.Exists(folder))
                    HttpRuntime.Cache.Insert(key, cached, new CacheDependency(Directory.GetDirectories(folder).Concat(new[] { folder }).ToArray()));
            }
            categories = new List<string>(cached.Item2);
            return new List<SiteTemplateUI>(cached.Item1);
        }
    }
}
