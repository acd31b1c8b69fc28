// Script shared by the portal's pages (ClientScriptHelper.RegisterCommonScriptInclude).

// Set once the site setup wizard has been opened on this page.
var g_doingSetup = false;

// Called by a page shown in a pop-up window after it closed its window: the page below shows
// the changes.
function CloseIFrameWindow() {
    if (window.parent && window.parent !== window)
        window.parent.location.reload();
}
