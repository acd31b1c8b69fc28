// Stands in for the web parts of Microsoft.Web.Preview (ASP.NET Futures), which no registry
// serves: its WebPartManager and WebPartZone derive from the framework's and add client-side
// drag and drop between zones. Here they are the framework's stand-ins as they are: parts move
// through the zones' verbs.
namespace Microsoft.Web.Preview.UI.Controls.WebParts
{
    /// <summary>
    /// The page's web-part manager.
    /// </summary>
    public class WebPartManager : System.Web.UI.WebControls.WebParts.WebPartManager
    {
    }

    /// <summary>
    /// A zone of web parts.
    /// </summary>
    public class WebPartZone : System.Web.UI.WebControls.WebParts.WebPartZone
    {
    }
}
