using System.IO;
using System.Web.Hosting;

public static partial class SetupHelper
{
    /// <summary>
    /// The folder of the predefined category trees the setup offers.
    /// </summary>
    public const string ClassifiedCategoriesFolder = "~/App_Data/Classifieds/Categories";

    /// <summary>
    /// The stylesheet that turns the category tree's XML back into a categories file.
    /// </summary>
    public const string ClassifiedCategoriesXsltFilePath = "~/App_Data/Classifieds/Categories.xslt";

    /// <summary>
    /// The custom fields file the setup offers to start from: the one the classifieds ship with.
    /// </summary>
    public static string ClassifiedCustomFieldsFullFilePath
    {
        get { return HostingEnvironment.MapPath(ClassifiedsRuntimeManager.CustomFieldsFileURL); }
    }

    /// <summary>
    /// The predefined category trees, by name.
    /// </summary>
    public static FileInfo[] GetClassfiedCategoryFiles()
    {
        DirectoryInfo folder = new DirectoryInfo(HostingEnvironment.MapPath(ClassifiedCategoriesFolder));
        if (!folder.Exists)
            return new FileInfo[0];
        FileInfo[] files = folder.GetFiles("*.xml");
        System.Array.Sort(files, (a, b) => string.CompareOrdinal(a.Name, b.Name));
        return files;
    }
}
