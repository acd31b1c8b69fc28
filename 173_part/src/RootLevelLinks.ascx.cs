/*
 * Declares a user control class that adds no members, relying entirely on SiteMapUserControl.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Controls_RootLevelLinks : SiteMapUserControl
{
}
