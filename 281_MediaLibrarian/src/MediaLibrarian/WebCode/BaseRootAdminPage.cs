using System;
using System.Web;
using MediaLibrarian.WebCode.Resources;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Represents base class for any renderable (not user control) aspx page that represents administration aspx page
	/// </summary>
	/// <remarks>
	/// This class in fact represents main site administration base class (root administration).
	/// Adds administration title to the parts concatenated into the default page title (<seealso cref="BaseRootPage.GetPageTitlePart"/> ).
	/// Checks if the user is authorized on the pages request (<seealso cref="BaseRootPage.OnLoad"/> )
	/// </remarks>
	public abstract class BaseRootAdminPage : BaseRootPage
	{
		protected override void OnLoad(EventArgs e)
		{
			// A request that fails authorisation is signed out before the normal load runs.
			if (!RootAdminAuthentication.AuthorizeRequest())
				RootAdminAuthentication.SignOut();

			base.OnLoad(e);
		}

		protected override string GetPageTitlePart()
		{
			// Text_Admin is a format string that wraps the inherited title part in its {0} slot.
			return string.Format(BasePages.Text_Admin, base.GetPageTitlePart());
		}

	}
}
