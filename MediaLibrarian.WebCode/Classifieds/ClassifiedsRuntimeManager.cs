using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.Hosting;
using MediaLibrarianCore;

/// <summary>
/// The classified ads of the web application: their categories and custom fields, kept in the
/// files of ~/App_Data/Classifieds that the root setup edits, and the pages of ads for the list's
/// data source.
/// </summary>
public sealed class ClassifiedsRuntimeManager
{
    public const string CategoriesFileURL = "~/App_Data/Classifieds/Categories.xml";
    public const string CustomFieldsFileURL = "~/App_Data/Classifieds/CustomFields.xml";

    private static readonly object _syncLock = new object();
    private static ClassifiedsRuntimeManager _instance;

    private readonly ClassifiedCategoryManager _categoryManager;
    private readonly ClassifiedCustomFieldManager _customFieldManager;

    private ClassifiedsRuntimeManager()
    {
        _categoryManager = new ClassifiedCategoryManager(HostingEnvironment.MapPath(CategoriesFileURL));
        _customFieldManager = ClassifiedCustomFieldManager.Create(HostingEnvironment.MapPath(CustomFieldsFileURL));
    }

    public static ClassifiedsRuntimeManager Instance
    {
        get
        {
            if (_instance == null)
                lock (_syncLock)
                    if (_instance == null)
                        _instance = new ClassifiedsRuntimeManager();
            return _instance;
        }
    }

    public ClassifiedCategoryManager CategoryManager
    {
        get { return _categoryManager; }
    }

    public ClassifiedCustomFieldManager CustomFieldManager
    {
        get { return _customFieldManager; }
    }

    /// <summary>
    /// One page of the ads for an object data source (startRowIndex is the first row).
    /// </summary>
    [DataObjectMethod(DataObjectMethodType.Select)]
    public Collection<Classified> RetrievePage(string whereClause, string sortClause, int maximumRows, int startRowIndex)
    {
        return ClassifiedManager.Instance.RetrievePageForObjectDataSource(whereClause, sortClause, maximumRows, startRowIndex);
    }

    /// <summary>
    /// The number of ads of the last page's query.
    /// </summary>
    public int Count()
    {
        return ClassifiedManager.Instance.GetTotalCount();
    }
}
