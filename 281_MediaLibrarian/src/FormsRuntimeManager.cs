/*
 * Loads form definitions from XML files under the application's forms folder, which is mapped to a
 * physical path through the current request on every call. Paged queries for data-bound controls
 * go through the mapper base class and fall back to the default form when a page comes back empty.
 * Every file-based lookup ends in GetSingleForm, which checks the path, reads the localized
 * variant of the file and deserializes it. Parse or validation failures become a placeholder form
 * instead of an exception. GetCurrentForm picks a query-selected form, the site's stored form or
 * the default form, in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Web;

using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

/// <summary>
/// Summary description for FormsManager
/// </summary>
public sealed class FormsRuntimeManager : ORMapperBasedManager<Form, Guid>
{
    #region Singleton

    /// <summary>
    /// Virtual path, mapped to a physical folder on each call through the current request's
    /// Server.MapPath.
    /// </summary>
    public const string FormsFolder = "~/App_Data/Forms";
    public const string DefaultFormFileName = "0.0.DefaultForm.xml";

    /// <summary>
    /// Reached only through Instance; creation fails outside a web request, and later calls still
    /// need HttpContext.Current to be present when they run.
    /// </summary>
    private FormsRuntimeManager()
    {
        if (HttpContext.Current == null)
            throw new InvalidOperationException("Implementation is based on the current request");
    }

    private static object syncRoot = new object();
    private static FormsRuntimeManager _instance = null;
    public static FormsRuntimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (syncRoot)
                {
                    // Checked again inside the lock so that two threads which both saw null create
                    // only one instance.
                    if (_instance == null)
                        _instance = new FormsRuntimeManager();
                }
            }
            return _instance;
        }
    }
    #endregion

    #region Public operations

    /// <summary>
    /// Retrieves the forms for the objectDataSource
    /// Also makes sure that there is at least the default form returned
    /// </summary>
    /// <param name="whereOPath"></param>
    /// <param name="sortOPath"></param>
    /// <param name="maximumRows"></param>
    /// <param name="startRowIndex"></param>
    /// <returns></returns>
    public Collection<Form> RetrievePageForObjectDataSourceWithDefault(string whereOPath, string sortOPath, int maximumRows, int startRowIndex)
    {
        Collection<Form> forms = base.RetrievePageForObjectDataSource(whereOPath, sortOPath, maximumRows, startRowIndex);
        if (forms == null)
            throw new InvalidOperationException("Forms can't be null");

        // An empty page, whatever the filter or start index, is replaced by the default form
        // alone, and the total count is set to 1 to match that single row.
        if (forms.Count == 0)
        {
            Form defaultForm = GetDefaultForm();
            if (defaultForm == null)
                throw new InvalidOperationException("Default form can't be null");

            forms.Add(defaultForm);
            base.SetTotalCount(1);
        }

        return forms;
    }

    public List<Form> GetAllForms()
    {
        string formsFolderPath = HttpContext.Current.Server.MapPath(FormsFolder);
        if (!Directory.Exists(formsFolderPath))
            throw new IOException(string.Format("Can't load forms because folder '{0}' doesn't exist!", formsFolderPath));

        List<Form> resultForms = new List<Form>();

        // reading all files
        string[] formFiles = Directory.GetFiles(formsFolderPath, "*.xml", SearchOption.AllDirectories);
        if (formFiles == null || formFiles.Length == 0)
            return resultForms;

        foreach (string formFile in formFiles)
        {
            if (LocalizationHelper.IsLocalizedFile(formFile)) // skip localized versions
                continue;

            // Files come from a recursive search, and each passes through GetSingleForm, so a
            // broken file appears as a placeholder form in the list instead of stopping the whole
            // load.
            Form formObject = GetSingleForm(formFile);
            resultForms.Add(formObject);
        }

        return resultForms;
    }

    public Form GetDefaultForm()
    {
        // GetSingleForm throws ArgumentException if the default file is not in the forms folder.
        string filePath = Path.Combine(HttpContext.Current.Server.MapPath(FormsFolder), DefaultFormFileName);
        Form defaultForm = GetSingleForm(filePath);
        return defaultForm;
    }

    public Form GetCurrentForm(Site siteObject, bool includeQueryBased)
    {
        if (siteObject == null)
            throw new ArgumentNullException("siteObject", "siteObject can't be null");

        // The query-selected form is consulted only when asked for; for example, a stored
        // CurrentFormID whose record no longer retrieves falls through to the default form.
        if (includeQueryBased)
        {
            Form queryForm = StateHelper.GetCurrentForm();
            if (queryForm != null)
                return queryForm;
        }

        if (siteObject.CurrentFormID != null)
        {
            Form currentForm = FormManager.Instance.Retrieve(siteObject.CurrentFormID.Value);
            if (currentForm != null)
                return currentForm;
        }

        return GetDefaultForm();
    }

    public Form GetCurrentForm(Site siteObject)
    {
        return GetCurrentForm(siteObject, false);
    }

    /// <summary>
    /// Extracts the fileName if it's only the fileName or filePath
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public Form GetSingleFormFromFileName(string fileName)
    {
        if (string.IsNullOrEmpty(fileName))
            throw new ArgumentNullException("fileName", "fileName can't be empty");

        string formsFolderPath = HttpContext.Current.Server.MapPath(FormsFolder);
        if (!Directory.Exists(formsFolderPath))
            throw new IOException(string.Format("Can't load form because folder '{0}' doesn't exist!", formsFolderPath));

        // Path.Combine returns fileName unchanged when it is already rooted, so both bare names
        // and absolute paths are accepted.
        string filePath = Path.Combine(formsFolderPath, fileName);
        return GetSingleForm(filePath);
    }

    /// <summary>
    /// Reads the form file and creates an form object out of it
    /// </summary>
    /// <param name="formFilePath">Path to the form file (could be physical file path, or virtual - starting either ~/ or /)</param>
    /// <returns></returns>
    public Form GetSingleForm(string formFilePath)
    {
        if (string.IsNullOrEmpty(formFilePath))
            throw new ArgumentNullException("formFilePath", "formFilePath can't be empty");

        // The comparison ignores case, so 'Form.XML' passes.
        if (string.Compare(Path.GetExtension(formFilePath), ".xml", true) != 0)
            throw new ArgumentException(string.Format("Form file '{0}' must be with '.xml' extension", formFilePath));

        if (!File.Exists(formFilePath))
            throw new ArgumentException(string.Format("Form file '{0}' doesn't exist!", formFilePath));

        //create object
        string localizedFormFile = LocalizationHelper.GetLocalizedFilePath(formFilePath);
        // Existence is checked on the given path, but the text is read from the localized path;
        // read errors here happen outside the try and reach the caller.
        string formContent = File.ReadAllText(localizedFormFile, Encoding.UTF8);
        Form form;
        try
        {
            form = SerializableObjectBase<Form>.Deserialize(formContent);
            // FileName stores the name of the given file, not the name of the localized file that
            // was actually read.
            form.FileName = Path.GetFileName(formFilePath);

            // some extra validation (making sure we've got valid fields for tracking, and that they are on the form)
            FormManager.Instance.EnsureTrackingFormsWithFields(form);
        }
        catch (Exception ex)
        {
            // Deserialization or tracking-validation failures produce a stub whose Name is, for
            // example, "Unable to load form 'x.xml'" and whose Description carries the exception
            // message.
            form = new Form();
            form.Name = string.Format("Unable to load form '{0}'", Path.GetFileName(formFilePath));
            form.Description = "Inner exception " + ex.Message;
        }

        return form;
    }

    #endregion
}
