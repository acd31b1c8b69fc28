/*
 * Master page code-behind that gives the layout typed access to the current request's profile and
 * the application instance by casting the context's objects; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ASP;
using MediaLibrarian.WebCode;

	public class _template_Midnight : BaseMasterPage
	{
		#region Properties

		/// <summary>
		/// Returns Profile object
		/// </summary>
		protected ProfileCommon Profile
		{
			get
			{
				// The cast throws InvalidCastException when the profile is not a ProfileCommon.
				return (ProfileCommon)base.Context.Profile;
			}
		}

		
		/// <summary>
		/// Returns Global application class.
		/// </summary>
		protected global_asax ApplicationInstance
		{
			get
			{
				// Throws InvalidCastException unless the application instance is a global_asax.
				return (global_asax)base.Context.ApplicationInstance;
			}
		}

		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{

		}
	}
