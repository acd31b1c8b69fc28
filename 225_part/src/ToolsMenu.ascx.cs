/*
 * Adds the control loaded from the root-admin logout URL to the right tools placeholder, but only
 * on pages derived from BaseRootAdminPage.
 */
#region

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

#endregion

public partial class Controls_ToolsMenu : System.Web.UI.UserControl
{
	protected void Page_Load(object sender, EventArgs e)
	{
		if (this.Page is BaseRootAdminPage)
		{
			// Skips the add when the placeholder field is null, so loading doesn't throw.
			if (phRightToolsMenu != null)
			{
				phRightToolsMenu.Controls.Add(this.LoadControl(URLs.Controls.RootAdminLogoutControlURL));
			}
		}
	}
}
