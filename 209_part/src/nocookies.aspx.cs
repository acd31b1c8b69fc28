/*
 * Page code-behind inheriting BaseRootPage, whose IRequiresSessionState marker makes ASP.NET grant
 * it read-write session state, with an empty load handler.
 */
using System;
using System.Web;
using MediaLibrarian.WebCode;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

public partial class Root_NoCookies : BaseRootPage, IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
