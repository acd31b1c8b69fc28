/*
 * A page widget that gives the browser a TokBox video chat, started by clicking a link with class
 * btnShowVideoChat. At PreRender it writes a script carrying the API key, the session ID, a token
 * and the video size. When run, the script connects, publishes the local video into
 * myPublisherDiv, and adds each other participant's stream in a new div inside divVideoChat. The
 * session ID is kept in the application cache per site name, so visitors to one site share it,
 * while each control instance creates its own token.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TokBox;
using zalnoRo.WebControls.WebParts;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

public partial class Widgets_VideoChat : WidgetUserControl
{
    /// <summary>
    /// Fallback size used whenever the personalized value is zero or negative.
    /// </summary>
    public const int DefaultVideoWidth = 300;
    public const int DefaultVideoHeight = 225;

    #region Protected Properties
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected HtmlGenericControl myPublisherDiv;

    protected HtmlGenericControl divVideoChat;
    #endregion Protected Properties

    #region Private Fields
    /// <summary>
    /// Created on first use by the OpenTokSDK property; reads should go through that property.
    /// </summary>
    private OpenTokSDK _openTokSDK;
    private string _tokBoxToken;
    /// <summary>
    /// Zero until set, which makes VideoWidth report the default.
    /// </summary>
    private int _videoWidth;
    private int _videoHeight;
    #endregion Private Fields

    #region Protected Properties
    protected string TokBoxAPIKey
    {
        get { return TokBox.Properties.Settings.Default.opentok_key; }
    }
    protected OpenTokSDK OpenTokSDK
    {
        get {
            if (_openTokSDK == null)
                _openTokSDK = new OpenTokSDK();
            return _openTokSDK;
        }
    }
    protected string TokBoxSessionID
    {
        get
        {
            string cacheKey = SiteHelperObject.SiteName + "TokBoxSessionID";
            {
                // The key joins the site name with a fixed suffix, so each site gets one session.
                // If the cache entry is missing or has been dropped, a new session is created with
                // the external home URL and the next visitors join that one instead.
                if (Cache[cacheKey] == null)
                {
                    string url = SiteHelperObject.External_HomeURL;
                    Cache.Insert(cacheKey, OpenTokSDK.CreateSession(url));
                }
                return (string)Cache[cacheKey];                
            }
        }
    }
    protected string TokBoxToken
    {
        get
        {
            // Built at most once per control instance, so every use within one request gets the
            // same token for the shared session.
            if (_tokBoxToken == null)
                _tokBoxToken = OpenTokSDK.GenerateToken(TokBoxSessionID, null, null);
            return _tokBoxToken;
        }
    }
    #endregion Protected Properties

    [WebEditor("~/Widgets/PropertyEditors/txtNumber.ascx")]
    [WebBrowsable]
    [Personalizable(true)]
    [LocalizedWebDisplayName("VideoWidth_Text")]
    public virtual int VideoWidth { get
        {
            // Example: a stored value of 0 or -5 returns 300; a stored 480 returns 480.
            if (_videoWidth > 0)
                return _videoWidth;
            return DefaultVideoWidth;
        } set { _videoWidth = value; } }

    [WebEditor("~/Widgets/PropertyEditors/txtNumber.ascx")]
    [WebBrowsable]
    [Personalizable(true)]
    [LocalizedWebDisplayName("VideoHeight_Text")]
    public virtual int VideoHeight { 
        get
        {
            if (_videoHeight > 0)
                return _videoHeight;
            return DefaultVideoHeight;
        } 
        set { _videoHeight = value; } }

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    #region Event Handlers

    protected override void OnPreRender(EventArgs e)
    {
        // The script is built here rather than in Page_Load, and it needs the ClientIDs of both
        // divs and the current size values.
        base.OnPreRender(e);
        RegisterClientScript();
    }
    #endregion Event Handlers

    #endregion Events

    #region Rendering


    /// <summary>
    /// Format slots: {0} and {1} are width and height, {2} is the publisher div, {3} holds the
    /// subscriber divs, {4} is the link class, {5} to {7} are the key, session and token, and {8}
    /// is the translated waiting text that replaces the link. Literal script braces are doubled so
    /// string.Format leaves them as single braces.
    /// </summary>
    protected void RegisterClientScript()
    {
        ClientScriptHelper.RegisterJQueryInclude(Page);
        ClientScriptHelper.RegisterTokBoxInclude(Page);

        string javascript = string.Format(@"$(document).ready(function () {{
            $('a.{4}').click(function () {{
                startVideoChat();
            }});           
        }});
        var videoWidth = {0};
        var videoHeight = {1};
        var session;
        var publisher;

        function startVideoChat() {{        
            $('a.{4}').fadeOut('fast',function() {{ $(this).replaceWith('{8}') }});
            var apiKey = '{5}';
            var sessionId = '{6}'
            var token = '{7}';
            session = TB.initSession(sessionId);
            session.addEventListener('sessionConnected', sessionConnectedHandler);
            session.addEventListener('streamCreated', streamCreatedHandler);
            session.connect(apiKey, token);
        }}
        function sessionConnectedHandler(event) {{
            var publisherProps = {{ width: videoWidth, height: videoHeight, mirror: false }};
            publisher = session.publish('{2}', publisherProps);             // Subscribe to streams that were in the session when we connected
            subscribeToStreams(event.streams);
        }}
        function streamCreatedHandler(event) {{      // Subscribe to any new streams that are created  
            subscribeToStreams(event.streams);
        }}
        function subscribeToStreams(streams) {{
            for (var i = 0; i < streams.length; i++) {{        // Make sure we don't subscribe to ourself    
                if (streams[i].connection.connectionId == session.connection.connectionId)
                {{ continue; }}                                // Create the div to put the subscriber element in to
                var $div = $('<div/>', {{ id: 'stream' + streams[i].streamId }}).appendTo('#{3}');
                var subscriberProps = {{ width: videoWidth, height: videoHeight }};
                session.subscribe(streams[i], $div.attr('id'), subscriberProps);
            }}
        }}", VideoWidth, VideoHeight, myPublisherDiv.ClientID, divVideoChat.ClientID, "btnShowVideoChat", TokBoxAPIKey, TokBoxSessionID, TokBoxToken, MediaLibrarianCore.TH.Translate(this, "Text_StartingVideoChatPleaseWait"));
        // The key "VideoChat" with the page type means a second registration on the same page is
        // ignored. Several widget instances therefore share the first script. The true argument
        // wraps the code in script tags.
        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "VideoChat", javascript, true);
    }
    #endregion Rendering
}
