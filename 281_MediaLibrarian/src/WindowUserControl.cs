/*
 * Base for user controls that open a Telerik RadWindow showing an iframe page. Subclasses supply
 * the window, and the URL property supplies the page. The control builds the client-side calls
 * that open or close the window.
 */
using System;
using Telerik.Web.UI;

public abstract class WindowUserControl : System.Web.UI.UserControl
{
    public const string OpenWindowMethodName = "OpenIFrameWindow";
    public const string CloseWindowMethodName = "CloseIFrameWindow";
    public const string SetupSiteWizardWindowsName = "SetupSiteWizard";

    public string URL { get; set; }

    /// <summary>
    /// Method to use to open window. Contains 'javascript:' scheme
    /// </summary>
    public string OnClickOpenWindowClientMethod
    {
        get
        {
            return "javascript:" + OpenWindowMethod;
        }
    }

    public string OpenWindowMethod
    {
        get
        {
            // With URL "~/Edit.aspx", window client ID "w1" and application root /app, this yields
            // OpenIFrameWindow('/app/Edit.aspx', 'w1').
            return string.Format("{0}('{1}', '{2}')",
                OpenWindowMethodName, this.ResolveUrl(URL), WindowControl.ClientID);
        }
    }


    public static string CloseWindowMethod
    {
        get
        {
            return string.Format("{0}()", CloseWindowMethodName);
        }
    }

    /// <summary>
    /// Closes current window
    /// NOTE: is possible only from iframe pages
    /// </summary>
    public static void CloseCurrentWindow(System.Web.UI.Page page)
    {
        if (page == null)
            throw new ArgumentNullException("page", "page can't be null");

        // Runs the RadAjaxHelper close script and then CloseIFrameWindow(); because the key is
        // fixed, repeated calls on one page register the script only once.
        string script = string.Format("{0};{1};", RadAjaxHelper.CloseCurrentWindowScript, CloseWindowMethod);
        System.Web.UI.ScriptManager.RegisterStartupScript(page, page.GetType(),
            "CloseWindowMethod", script, true);
    }

    protected abstract RadWindow WindowControl
    {
        get;
    }
}
