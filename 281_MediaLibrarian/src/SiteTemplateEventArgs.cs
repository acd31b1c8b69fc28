/*
 * Carries a template name to event handlers; the constructor stores it as given, null included,
 * and TemplateName only reads it back.
 */
using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// Summary description for SiteTemplateEventArgs
/// </summary>
public class SiteTemplateEventArgs : EventArgs
{

    private string _templateName;

    public SiteTemplateEventArgs(string templateName)
    {
        _templateName = templateName;

    }

    public string TemplateName
    {
        get
        {
            return _templateName;
        }
    }

}
