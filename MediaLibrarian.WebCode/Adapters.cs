using System;
using System.Collections;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Gives a web control a CSS class when its markup sets none; the class
/// AdaptersHelper.EmptyCssClassName asks for no class at all. The adapters are mapped by
/// ASP.ApplicationBrowserCapabilitiesFactory (001).
/// </summary>
public abstract class DefaultCssControlBaseAdapter : ControlAdapter
{
    private bool _rendering;

    public abstract string DefaultCssClass { get; }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        WebControl control = Control as WebControl;
        if (control == null)
            return;
        if (String.IsNullOrEmpty(control.CssClass))
            control.CssClass = DefaultCssClass;
        else if (control.CssClass == AdaptersHelper.EmptyCssClassName)
            control.CssClass = String.Empty;
    }

    /// <summary>
    /// Renders the control. Mono's WebControl.Render hands the rendering to the adapter, whose
    /// default rendering hands it back: asked again while rendering, the adapter renders the tag
    /// and contents as WebControl.Render does without an adapter.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        WebControl control = (WebControl)Control;
        if (_rendering)
        {
            control.RenderBeginTag(writer);
            typeof(WebControl).GetMethod("RenderContents", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { writer });
            control.RenderEndTag(writer);
            return;
        }
        _rendering = true;
        base.Render(writer);
        _rendering = false;
    }
}

public class ButtonControlAdapter : DefaultCssControlBaseAdapter
{
    public override string DefaultCssClass
    {
        get { return "styledbutton"; }
    }
}

public class TextBoxControlAdapter : DefaultCssControlBaseAdapter
{
    public override string DefaultCssClass
    {
        get { return "styledtext"; }
    }
}

/// <summary>
/// Posts a form back to the URL the browser asked for (a site's "~/{SiteName}/..." address),
/// not to the page it was rewritten to.
/// </summary>
public class FormRewriterControlAdapter : ControlAdapter
{
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        ((HtmlForm)Control).Action = Page.Request.RawUrl;
    }
}

/// <summary>
/// Mono's default browser capabilities with the control adapters that
/// ASP.ApplicationBrowserCapabilitiesFactory maps, its type names resolved to the types: Mono's
/// default provider hands no adapters on. The application sets it at its start.
/// </summary>
public class ApplicationBrowserCapabilitiesProvider : HttpCapabilitiesDefaultProvider
{
    public override HttpBrowserCapabilities GetBrowserCapabilities(HttpRequest request)
    {
        HttpBrowserCapabilities browserCaps = base.GetBrowserCapabilities(request);
        new ASP.ApplicationBrowserCapabilitiesFactory().ConfigureBrowserCapabilities(request.Headers, browserCaps);
        foreach (DictionaryEntry adapter in new Hashtable(browserCaps.Adapters))
        {
            if (adapter.Key is string)
            {
                browserCaps.Adapters.Remove(adapter.Key);
                browserCaps.Adapters[resolve((string)adapter.Key)] = resolve((string)adapter.Value);
            }
        }
        return browserCaps;
    }

    /// <summary>
    /// A framework type by its assembly-qualified name, else (the web-part zone, a stand-in here,
    /// and the application's own adapters) by its name among the application's assemblies.
    /// </summary>
    private static Type resolve(string typeName)
    {
        return Type.GetType(typeName) ?? BuildManager.GetType(typeName.Split(',')[0], true);
    }
}
