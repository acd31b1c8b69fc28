/*
 * Master page class built on BaseMasterPage that swaps the untyped Profile and ApplicationInstance
 * for typed views of the current request context and does nothing on load.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;

public class _template_The_Summer_Main : BaseMasterPage
{
	/// <summary>
	/// Casts on every read, so a profile of another type throws InvalidCastException.
	/// </summary>
	protected new ProfileCommon Profile
	{
		get { return ((ProfileCommon)(this.Context.Profile)); }
	}
	protected new ASP.global_asax ApplicationInstance
	{
		get
		{
			return ((ASP.global_asax)(this.Context.ApplicationInstance));
		}
	}

    /// <summary>
    /// Left empty, so loading adds nothing beyond the base class.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
