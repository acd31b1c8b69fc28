// Script shared by the portal's pages (ClientScriptHelper.RegisterCommonScriptInclude).

// Set once the site setup wizard has been opened on this page.
var g_doingSetup = false;

// Called by a page shown in a pop-up window after it closed its window: the page below shows
// the changes.
function CloseIFrameWindow() {
    if (window.parent && window.parent !== window)
        window.parent.location.reload();
}

// The frame-loaded widgets: hides the widget's progress image once its frame has loaded.
function toggleProgress(progressID, frame) {
    var progress = document.getElementById(progressID);
    if (progress)
        progress.style.display = 'none';
}

// Loads the frame again for the time period chosen (the value of a ContextTimePeriod), showing
// the progress image meanwhile; url is the frame's address without the period.
function refreshFrame(frameID, progressID, url, timePeriod) {
    var progress = document.getElementById(progressID);
    if (progress)
        progress.style.display = '';
    document.getElementById(frameID).src = url + '&tc=' + encodeURIComponent(timePeriod);
}

// The frame-loaded widgets: once the page has loaded, each widget frame takes the height of its
// content (frames of other sites keep the height they were given).
function SetIFrameHeight() {
    window.addEventListener('load', function () {
        var frames = document.querySelectorAll('iframe.widgetFrame');
        for (var i = 0; i < frames.length; i++) {
            try {
                var body = frames[i].contentWindow.document.body;
                if (body && body.scrollHeight > 0)
                    frames[i].style.height = body.scrollHeight + 'px';
            } catch (e) {
            }
        }
    });
}
