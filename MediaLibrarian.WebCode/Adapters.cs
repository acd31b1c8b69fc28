using System;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Gives a web control a CSS class when its markup sets none; the class
/// AdaptersHelper.EmptyCssClassName asks for no class at all. The adapters are mapped in
/// App_Browsers.
/// </summary>
public abstract class DefaultCssControlBaseAdapter : ControlAdapter
{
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
