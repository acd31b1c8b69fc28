using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;
using MediaLibrarian.WebCode.HttpHandlers;
using MediaLibrarianCore.Helpers;

/// <summary>
/// This is ajax-inline editable element. It should display text that is either given in it constructor or fetched from database.
/// When the used is admin, the text becomes editable. The editable element has specific mapping id, 
/// e.g. if model is File, the element maps to File.FileId.
/// </summary>
public partial class Controls_jQuery_jEditable : System.Web.UI.UserControl
{
    /// <summary>
    /// Object ID for editable element
    /// </summary>
    public Guid ModelID { get; set; }

    /// <summary>
    /// Editable element definition in the database
    /// </summary>
    public EditableTextType EditableTextType { get; set; }

    /// <summary>
    /// CSS class
    /// </summary>
    public string EditableElementCssClass { get; set; }

    /// <summary>
    /// CSS class for admin
    /// </summary>
    public string EditableElementAdminCssClass { get; set; }

    #region CSS classes

    /// <summary>
    /// CSS class for empty editable element
    /// </summary>
    public string EditableElementEmptyCssClass { get; set; }
    #endregion

    /// <summary>
    /// Null until first read, so the admin check runs at most once per control instance.
    /// </summary>
    private bool? _currentUserIsAdmin;

    /// <summary>
    /// Current user is an adminstritator
    /// </summary>
    public bool CurrentUserIsAdmin
    {
        get
        {
            if (!_currentUserIsAdmin.HasValue)
            {
                _currentUserIsAdmin = SecurityHelper.IsCurrentUserAnAdmin();
            }
            return _currentUserIsAdmin.Value;
        }
    }

    /// <summary>
    /// Text for editable element (not required)
    /// </summary>
    public string Text
    {
        get { return litContent.Text; }
        // Text is stored in the literal, so it lives only as long as that child control does.
        set { litContent.Text = value; }
    }

    /// <summary>
    /// Performs page load tasks
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Base pre-render runs first, before visibility and classes are set for rendering.
        base.OnPreRender(e);

        // Scripts are registered only for administrators, since only they get the inline editing
        // script.
        if (CurrentUserIsAdmin)
        {
            ClientScriptHelper.RegisterJQueryInclude(Page);
            ClientScriptHelper.RegisterJQueryJEditableInclude(Page);
        }

        phEditableDescriptionScript.Visible = CurrentUserIsAdmin;
        // Admins always get the element so empty text can still be edited in place; other visitors
        // get it only when the text has at least one character.
        divEditableElement.Visible = CurrentUserIsAdmin || litContent.Text.Length > 0;
        // Empty text takes the empty class even for administrators, so the admin class applies
        // only once there is text.
        divEditableElement.Attributes["class"] = string.IsNullOrEmpty(litContent.Text) ? EditableElementEmptyCssClass : GetElementCssClass();
    }

    /// <summary>
    /// Returns proper CSS class string
    /// </summary>
    /// <returns>Proper class name</returns>
    protected string GetElementCssClass()
    {
        // Non-administrators get the plain class, administrators the admin class.
        if (!CurrentUserIsAdmin)
        {
            return EditableElementCssClass;
        }

        return EditableElementAdminCssClass;
    }
}
