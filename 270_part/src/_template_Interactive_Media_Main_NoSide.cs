/*
 * Partial code-behind class for a master page template that derives from BaseMasterPage and adds
 * no logic of its own.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;

public partial class _template_Interactive_Media_Main_NoSide : BaseMasterPage
{
	/// <summary>
	/// ASP.NET calls this on each request's load phase; the empty body means this template does no
	/// load-time work itself.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{

	}
    
}
