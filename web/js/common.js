// Script shared by the portal's pages (ClientScriptHelper.RegisterCommonScriptInclude).

// Set once the site setup wizard has been opened on this page.
var g_doingSetup = false;

// Called by a page shown in a pop-up window after it closed its window: the page below shows
// the changes.
function CloseIFrameWindow() {
    if (window.parent && window.parent !== window)
        window.parent.location.reload();
}

// Posts a PayPal button inserted into a page's content (PayPalHelper.ConvertExistingButtonCodeSafe)
// to PayPal: only the fields inside the button's wrapper (the element of the class around it) go,
// as the page's other fields are disabled, and the page's form is sent to url.
function PayPalSubmit(button, wrapperClass, formId, url) {
    var wrapper = button.parentNode;
    while (wrapper && (' ' + wrapper.className + ' ').indexOf(' ' + wrapperClass + ' ') < 0)
        wrapper = wrapper.parentNode;
    var form = document.getElementById(formId);
    if (!wrapper || !form)
        return;
    for (var i = 0; i < form.elements.length; i++) {
        if (!wrapper.contains(form.elements[i]))
            form.elements[i].disabled = true;
    }
    form.action = url;
    form.onsubmit = null;
}

// Frame-loaded widgets: once the widget's frame has loaded, its progress image goes.
function toggleProgress(progressImageId, frame) {
    var image = document.getElementById(progressImageId);
    if (image)
        image.style.display = 'none';
    frame.style.visibility = 'visible';
}

// Loads the frame again for the time period chosen (the value of a ContextTimePeriod), showing
// the progress image meanwhile; url is the frame's address without the period.
function refreshFrame(frameID, progressID, url, timePeriod) {
    var progress = document.getElementById(progressID);
    if (progress)
        progress.style.display = '';
    document.getElementById(frameID).src = url + '&tc=' + encodeURIComponent(timePeriod);
}

// Called once by a page with frame-loaded widgets: when the page has loaded, a widget frame
// whose content is taller than the height its widget set grows to the content.
function SetIFrameHeight() {
    window.addEventListener('load', function () {
        var frames = document.querySelectorAll('iframe.widgetFrame');
        for (var i = 0; i < frames.length; i++) {
            var body = frames[i].contentWindow.document.body;
            if (body && body.scrollHeight > frames[i].clientHeight)
                frames[i].height = body.scrollHeight;
        }
    });
}
