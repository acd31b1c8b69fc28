using System;
using System.IO;
using System.Text;
using System.Web.Hosting;
using MediaLibrarianCore.Helpers;

/// <summary>
/// The root portal's short texts the setup wizard edits (logo subtitle, meta tags, the home
/// page's title and buttons): one text file each in ~/RootData/Resources, with a file per UI
/// culture beside it where there is one.
/// </summary>
public static partial class RootDataResourceHelper
{
    public const string ResourcesFolder = "~/RootData/Resources";

    /// <summary>
    /// The physical path of the resource file of the current UI culture.
    /// </summary>
    public static string GetResourcePhysicalFilePath(string resourceFileName)
    {
        if (String.IsNullOrEmpty(resourceFileName)) throw new ArgumentNullException("resourceFileName", "resourceFileName can't be null");
        if (resourceFileName.IndexOfAny(new[] { '/', '\\' }) >= 0) throw new ArgumentException("resourceFileName must be a file name", "resourceFileName");
        return HostingEnvironment.MapPath(LocalizationHelper.GetLocalizedFilePath(ResourcesFolder + "/" + resourceFileName));
    }

    /// <summary>
    /// The trimmed text of the resource; empty when there is no such file.
    /// </summary>
    public static string GetResourceValue(string resourceFileName)
    {
        string path = GetResourcePhysicalFilePath(resourceFileName);
        return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8).Trim() : String.Empty;
    }
}
