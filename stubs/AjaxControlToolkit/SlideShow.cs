// Stands in for the AjaxControlToolkit's Slide and SlideShowExtender (the toolkit is not served by
// any registry). SlideShowWebService (002) answers GetSlides(contextKey) with Slide objects, and
// the slideshow control (135) sets ContextKey (the media IDs) and AutoPlay, which Category (014)
// turns on. Here the extender registers a small script that posts the context key to the slide
// service as JSON, shows the answered slides one by one in the target image with their names in
// the title label, and steps through them with the previous, next and play buttons (a timer
// while playing).
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    /// <summary>
    /// One slide of a slideshow, as a script web service answers it.
    /// </summary>
    [Serializable]
    public class Slide
    {
        #region Fields

        private string _imagePath;
        private string _name;
        private string _description;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty slide (for serializers).
        /// </summary>
        public Slide()
        {
        }

        /// <summary>
        /// Creates a slide of the image at the specified URL.
        /// </summary>
        public Slide(string imagePath, string name, string description)
        {
            if (imagePath == null) throw new ArgumentNullException("imagePath", "imagePath can't be null");
            _imagePath = imagePath;
            _name = name;
            _description = description;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the URL of the image.
        /// </summary>
        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; }
        }

        /// <summary>
        /// Gets or sets the slide's name, shown as its title.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the slide's description.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion
    }

    /// <summary>
    /// Turns an image into a slideshow of the slides a script web service method answers.
    /// </summary>
    public class SlideShowExtender : ExtenderControlBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the path of the web service answering the slides; when blank, the page's
        /// own path (a page method).
        /// </summary>
        [UrlProperty]
        public string SlideShowServicePath
        {
            get { return (string)ViewState["SlideShowServicePath"] ?? string.Empty; }
            set { ViewState["SlideShowServicePath"] = value; }
        }

        /// <summary>
        /// Gets or sets the name of the service method, which takes a string contextKey and
        /// answers an array of slides.
        /// </summary>
        public string SlideShowServiceMethod
        {
            get { return (string)ViewState["SlideShowServiceMethod"] ?? string.Empty; }
            set { ViewState["SlideShowServiceMethod"] = value; }
        }

        /// <summary>
        /// Gets or sets the string passed to the service method.
        /// </summary>
        public string ContextKey
        {
            get { return (string)ViewState["ContextKey"] ?? string.Empty; }
            set { ViewState["ContextKey"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the slideshow starts playing as soon as its slides are loaded.
        /// </summary>
        public bool AutoPlay
        {
            get { return (bool?)ViewState["AutoPlay"] ?? false; }
            set { ViewState["AutoPlay"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the slideshow starts again after the last slide.
        /// </summary>
        public bool Loop
        {
            get { return (bool?)ViewState["Loop"] ?? false; }
            set { ViewState["Loop"] = value; }
        }

        /// <summary>
        /// Gets or sets the time a slide is shown while playing, in milliseconds (3000 by default).
        /// </summary>
        public int PlayInterval
        {
            get { return (int?)ViewState["PlayInterval"] ?? 3000; }
            set
            {
                if (value <= 0) throw new ArgumentOutOfRangeException("value", "PlayInterval must be greater than 0");
                ViewState["PlayInterval"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the button that shows the next slide.
        /// </summary>
        [IDReferenceProperty]
        public string NextButtonID
        {
            get { return (string)ViewState["NextButtonID"] ?? string.Empty; }
            set { ViewState["NextButtonID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the button that shows the previous slide.
        /// </summary>
        [IDReferenceProperty]
        public string PreviousButtonID
        {
            get { return (string)ViewState["PreviousButtonID"] ?? string.Empty; }
            set { ViewState["PreviousButtonID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the button that starts and stops playing.
        /// </summary>
        [IDReferenceProperty]
        public string PlayButtonID
        {
            get { return (string)ViewState["PlayButtonID"] ?? string.Empty; }
            set { ViewState["PlayButtonID"] = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the label that shows the current slide's name.
        /// </summary>
        [IDReferenceProperty]
        public string ImageTitleLabelID
        {
            get { return (string)ViewState["ImageTitleLabelID"] ?? string.Empty; }
            set { ViewState["ImageTitleLabelID"] = value; }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Registers the slideshow script.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (string.IsNullOrEmpty(SlideShowServiceMethod))
                throw new InvalidOperationException(string.Format("The SlideShowServiceMethod property of '{0}' can't be blank.", ID));

            string servicePath = string.IsNullOrEmpty(SlideShowServicePath)
                ? Page.Request.FilePath
                : ResolveUrl(SlideShowServicePath);
            RegisterStartupScript("SlideShow_" + ClientID, string.Format(
                "(function(){{" +
                "var img=document.getElementById({0}),title={1},prev={2},next={3},play={4};" +
                "var slides=[],index=0,timer=null,loop={5},interval={6};" +
                "function byId(id){{return id?document.getElementById(id):null;}}" +
                "function show(i){{if(!slides.length)return;index=i;img.src=slides[i].ImagePath;img.alt=slides[i].Name||'';" +
                "if(title)title.innerHTML='';if(title)title.appendChild(document.createTextNode(slides[i].Name||''));}}" +
                "function step(d){{var i=index+d;if(i>=slides.length){{if(!loop){{stop();return;}}i=0;}}if(i<0)i=loop?slides.length-1:0;show(i);}}" +
                "function start(){{if(timer===null)timer=window.setInterval(function(){{step(1);}},interval);}}" +
                "function stop(){{if(timer!==null){{window.clearInterval(timer);timer=null;}}}}" +
                "title=byId(title);prev=byId(prev);next=byId(next);play=byId(play);" +
                "if(prev)prev.onclick=function(){{stop();step(-1);return false;}};" +
                "if(next)next.onclick=function(){{stop();step(1);return false;}};" +
                "if(play)play.onclick=function(){{if(timer===null)start();else stop();return false;}};" +
                "var x=new XMLHttpRequest();x.open('POST',{7},true);" +
                "x.setRequestHeader('Content-Type','application/json; charset=utf-8');" +
                "x.onreadystatechange=function(){{if(x.readyState!==4||x.status!==200)return;" +
                "var r=JSON.parse(x.responseText);r=(r&&r.d!==undefined)?r.d:r;slides=r||[];" +
                "if(slides.length){{show(0);if({8})start();}}}};" +
                "x.send(JSON.stringify({{contextKey:{9}}}));" +
                "}})();",
                ToJavaScriptString(TargetControl.ClientID),
                GetClientIDLiteral(ImageTitleLabelID, "ImageTitleLabelID"),
                GetClientIDLiteral(PreviousButtonID, "PreviousButtonID"),
                GetClientIDLiteral(NextButtonID, "NextButtonID"),
                GetClientIDLiteral(PlayButtonID, "PlayButtonID"),
                Loop ? "true" : "false",
                PlayInterval,
                ToJavaScriptString(servicePath.TrimEnd('/') + "/" + SlideShowServiceMethod),
                AutoPlay ? "true" : "false",
                ToJavaScriptString(ContextKey)));
        }

        /// <summary>
        /// Returns the client ID of the control with the specified ID as a script literal, or null
        /// when no ID is set.
        /// </summary>
        private string GetClientIDLiteral(string id, string propertyName)
        {
            if (string.IsNullOrEmpty(id))
                return "null";
            return ToJavaScriptString(FindControlByID(id, propertyName).ClientID);
        }

        #endregion
    }
}
