using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// The skins of the sites and of the root portal: a site template is the folder
    /// ~/_template/{name}/ with its master pages and the theme App_Themes/{name}-; a root
    /// template is ~/_template/Root/{name}/ with its master pages and CSS files; a custom root
    /// template lives in ~/Custom/RootTemplate/.
    /// </summary>
    public static partial class TemplateHelper
    {
        public const string TemplateFolder = "~/_template";
        public const string CustomRootTemplateFolder = "~/Custom/RootTemplate";

        /// <summary>
        /// The template of sites that name none (Web.config "MediaLibrarian.DefaultTemplate").
        /// </summary>
        public static string DefaultTemplateName
        {
            get { return ConfigHelper.DefaultTemplate; }
        }

        public static string ResolveRuntimeMasterPageFileForTemplate(string masterPageFile, string templateName)
        {
            if (String.IsNullOrEmpty(masterPageFile)) throw new ArgumentNullException("masterPageFile", "masterPageFile can't be null");
            return String.Format("{0}/{1}/{2}", TemplateFolder, templateName, masterPageFile);
        }

        public static string ResolveRuntimeMasterPageFileForRootTemplate(string masterPageFile, string rootTemplateName)
        {
            if (String.IsNullOrEmpty(masterPageFile)) throw new ArgumentNullException("masterPageFile", "masterPageFile can't be null");
            return String.Format("{0}/{1}/{2}", URLs.RootTemplateFolder, rootTemplateName, masterPageFile);
        }

        /// <summary>
        /// The first root template by name, or null when there is none.
        /// </summary>
        public static string GetFirstRootTemplateName()
        {
            string folder = HostingEnvironment.MapPath(URLs.RootTemplateFolder);
            if (!Directory.Exists(folder))
                return null;
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
        }

        public static bool DoesCustomizedRootTemplateFileExist(string masterPageFile, out string customMasterPageFile)
        {
            customMasterPageFile = String.Format("{0}/{1}", CustomRootTemplateFolder, masterPageFile);
            return File.Exists(HostingEnvironment.MapPath(customMasterPageFile));
        }

        public static bool DoesCustomizedRootThemeFolderExist(out string virtualPath)
        {
            virtualPath = CustomRootTemplateFolder + "/";
            return Directory.Exists(HostingEnvironment.MapPath(virtualPath));
        }

        /// <summary>
        /// The physical paths of the CSS files of a site template's theme.
        /// </summary>
        public static string[] GetCssFilePathsForSiteTemplateCached(string templateName)
        {
            return getCssFilesCached(String.Format("~/App_Themes/{0}-", templateName));
        }

        /// <summary>
        /// The physical paths of the CSS files of a root template.
        /// </summary>
        public static string[] GetCssFilePathsForRootTemplateCached(string rootTemplateName)
        {
            return getCssFilesCached(String.Format("{0}/{1}", URLs.RootTemplateFolder, rootTemplateName));
        }

        private static string[] getCssFilesCached(string virtualFolder)
        {
            string key = "TemplateHelper.Css:" + virtualFolder;
            string[] files = HttpRuntime.Cache[key] as string[];
            if (files == null)
            {
                string folder = HostingEnvironment.MapPath(virtualFolder);
                files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.css").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
                if (Directory.Exists(folder))
                    HttpRuntime.Cache.Insert(key, files, new CacheDependency(folder));
            }
            return files;
        }
    }

    /// <summary>
    /// Path conversions of the web application.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// "~/a/b.css" for a physical path under the application's folder.
        /// </summary>
        public static string ConvertPhysicalPathToRootOperatorPath(string physicalPath, string physicalApplicationPath)
        {
            if (physicalPath == null) throw new ArgumentNullException("physicalPath", "physicalPath can't be null");
            if (physicalApplicationPath == null) throw new ArgumentNullException("physicalApplicationPath", "physicalApplicationPath can't be null");
            string root = Path.GetFullPath(physicalApplicationPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(physicalPath);
            if (!full.StartsWith(root, StringComparison.Ordinal))
                throw new ArgumentException(String.Format("{0} is not under {1}.", physicalPath, physicalApplicationPath), "physicalPath");
            return "~/" + full.Substring(root.Length).Replace(Path.DirectorySeparatorChar, '/');
        }
    }
}
