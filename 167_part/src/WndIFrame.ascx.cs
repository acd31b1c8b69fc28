/*
 * Hosts a RadWindow and hands it to the WindowUserControl base through WindowControl. At
 * pre-render it registers a client script that defines OpenIFrameWindow(url, windowID), which
 * finds the window, loads the URL, sizes it 800 by 550, makes it modal and shows it. The same
 * script defines CloseWindow, which clears the window's URL.
 */
using System;
using System.Web.UI;
using MediaLibrarian.WebCode;
using Telerik.Web.UI;

public partial class Controls_wndIFrame : WindowUserControl
{
    protected RadWindow wndIFrame;

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    #region Overrides of WindowUserControl

    protected override RadWindow WindowControl
    {
        get { return wndIFrame; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        registerJavaScript();
    }

    private void registerJavaScript()
    {

        // Doubled braces escape literal braces for String.Format, and {0} becomes the function
        // name OpenIFrameWindow.
        string jsOPenWindow = String.Format(@"function {0}(url, windowID) {{
            var wnd = $find(windowID);
            if (!wnd) return;
            wnd.setUrl(url);
            wnd.setSize(800, 550);
            wnd.set_behaviors(Telerik.Web.UI.WindowBehaviors.Move + Telerik.Web.UI.WindowBehaviors.Close + Telerik.Web.UI.WindowBehaviors.Resize )
            wnd.set_visibleStatusbar(false);
            wnd.set_modal(true);
            wnd.show();
            return false;
        }}
        function CloseWindow(radWindow)
        {{
            if(!radWindow) return;
            radWindow.setUrl('');
        }}       
        ", "OpenIFrameWindow");
        // Type plus key "IFrameWindow" dedupes the block, so repeated pre-renders add it once;
        // true wraps it in script tags.
        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "IFrameWindow", jsOPenWindow, true);
    }
}
