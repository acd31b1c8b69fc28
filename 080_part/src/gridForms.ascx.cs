/*
 * Lists the current site's forms in an editable grid built on the generic edit-grid base. Rows are
 * filtered by site name and an optional search term through a where expression with quotes
 * escaped. The data source's select method is replaced, and an ID that cannot be retrieved falls
 * back to the site's current form. Unsaved forms show dashes for their date, get a translated
 * suffix on their name and have no delete option, while the current form's row shows an arrow.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using MediaLibrarian.WebCode;
using MediaLibrarianWeb.CustomWebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Controls_Form_gridForms : BaseEditGridView<Form, Guid>
{
    protected GridViewEx GridView1;
    /// <summary>
    /// Cache for CurrentSiteForm, filled on first read and kept for the life of this control
    /// instance.
    /// </summary>
    private Form _currentSiteForm;
    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Current form for site.
    /// </summary>
    public Form CurrentSiteForm
    {
        get
        {
            // Looked up once per instance; a null result throws instead of being cached, so
            // GetArrowVisible and RetrieveInstance fail when the site has no current form.
            if (_currentSiteForm == null)
            {
                _currentSiteForm = ((FormsRuntimeManager)Manager).GetCurrentForm(SiteHelperObject.SiteObject);
                if (_currentSiteForm == null)
                {
                    throw new InvalidOperationException("Current form is invalid but it is required by GridForms");
                }
            }

            return _currentSiteForm;
        }
    }

    public override string EditUserControlPath
    {
        get
        {
            return URLs.Controls.EditFormControlURL;
        }
    }
    public override string DataObjectName
    {
        get
        {
            // The translated text is a format template whose {0} receives the component name; the
            // next three properties follow the same pattern.
            return String.Format(TH.Translate(this, "Text_Form"), FormManager.Instance.GetComponentName(SiteHelperObject));
        }
    }
    public override string NoObjectsFoundText
    {
        get
        {
            return String.Format(TH.Translate(this, "Text_NoForms"), FormManager.Instance.GetComponentName(SiteHelperObject));
        }
    }
    public override string FindObjectsText
    {
        get
        {
            return String.Format(TH.Translate(this, "Text_FindForms"), FormManager.Instance.GetComponentName(SiteHelperObject));
        }
    }
    public override string AddNewObjectText
    {
        get
        {
            return String.Format(TH.Translate(this, "Text_AddNewForm"), FormManager.Instance.GetComponentName(SiteHelperObject));
        }
    }

    protected string GetCreatedTime(Form form)
    {
        if (form == null)
        {
            throw new ArgumentNullException("form");
        }
        // An unsaved form has no stored creation time, so a dash placeholder is shown instead of a
        // date.
        if (!Manager.IsSaved(form))
        {
            return "----";
        }
        return form.CreatedTime.ToShortDateString();
    }

    protected string GetFormName(Form form)
    {
        if (form == null)
        {
            throw new ArgumentNullException("form");
        }
        // Unsaved forms get the translated standard-form label appended, e.g. "Contact (Standard)"
        // if that is the translation.
        if (!Manager.IsSaved(form))
        {
            return form.Name + " (" + TH.Translate(this, "Text_StandardForm") + ")";
        }
        return form.Name;
    }

    protected bool GetArrowVisible(Form form)
    {
        if (form == null)
        {
            throw new ArgumentNullException("form");
        }
        // Exactly the row matching the current site form shows the arrow.
        return form.FormID == CurrentSiteForm.FormID;
    }

    protected override string GetWhereExpression()
    {
        StringBuilder expression = new StringBuilder();
        
        // Example: site a'b and search x give SiteName = 'a''b' AND (Name LIKE '%x%').
        expression.AppendFormat("SiteName = '{0}'", EscapeSqlLiteral(SiteHelperObject.SiteName));
        if (SearchBox.Text.Length > 0)
        {
            // Only quotes are doubled, so % and _ typed in the search box still act as LIKE
            // wildcards.
            expression.AppendFormat(" AND (Name LIKE '%{0}%')", EscapeSqlLiteral(SearchBox.Text));
        }

        return expression.ToString();
    }

    private static string EscapeSqlLiteral(string value)
    {
        if (value == null)
        {
            // Null passes through unchanged.
            return value;
        }
        return value.Replace("'", "''");
    }

    protected override ORMapperBasedManager<Form, Guid> Manager
    {
        get
        {
            return FormsRuntimeManager.Instance;
        }
    }

    /// <summary>
    /// Retrieves instance by id.
    /// </summary>
    /// <param name="instanceID">ID of instance.</param>
    /// <returns>Instance of form.</returns>
    protected override Form RetrieveInstance(Guid instanceID)
    {
        Form instance = base.RetrieveInstance(instanceID);
        // Any ID the base lookup cannot find resolves to the current site form rather than null.
        if (instance == null)
        {
            instance = CurrentSiteForm;
        }
        return instance;
    }

    protected override ObjectDataSource BuildObjectDataSource()
    {
        ObjectDataSource dataSource = base.BuildObjectDataSource();
        // ObjectDataSource calls this method by name on its data object, so the string must match
        // an existing method.
        dataSource.SelectMethod = "RetrievePageForObjectDataSourceWithDefault";
        return dataSource;
    }

    /// <summary>
    /// Deletes through FormManager.Instance rather than the Manager property, which returns
    /// FormsRuntimeManager.Instance.
    /// </summary>
    protected override void DeleteInstance(Form instance)
    {
        ((ORMapperBasedManager<Form, Guid>)FormManager.Instance).Delete(instance);
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Form form = e.Row.DataItem as Form;
            // AllowDelete is reset for every data row during binding, so each row's delete option
            // follows that form's saved state.
            AllowDelete = Manager.IsSaved(form);
        }
    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Runs after base pre-render; the column is hidden only when video chat is disabled in
        // configuration.
        if (!ConfigHelper.Forms.EnableVideoChat)
        {
            hideColumn("Video Chat");
        }
    }

    private void hideColumn(string headerText)
    {
        DataControlField videoChatColumn = getColumn(headerText);
        // A missing column is ignored, so a renamed header silently leaves it visible.
        if (videoChatColumn != null)
        {
            videoChatColumn.Visible = false;
        }
    }

    private DataControlField getColumn(string headerText)
    {
        if (string.IsNullOrEmpty(headerText))
        {
            return null;
        }

        foreach (DataControlField column in GridView1.Columns)
        {
            // Header match ignores case; the first matching column is returned, or null when none
            // matches or the header text is empty.
            if (string.Compare(column.HeaderText, headerText, true) == 0)
            {
                return column;
            }
        }
        return null;
    }
}
