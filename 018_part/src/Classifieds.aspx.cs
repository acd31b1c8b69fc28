/*
 * Serves the classifieds page: during init it first sends the visitor to the home URL when
 * classifieds are disabled in configuration, otherwise it fills the left, top and bottom
 * placeholders with body content read from their configured URLs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using MediaLibrarianCore.Helpers;
using DataPaths;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using Telerik.Web.UI;

public partial class Root_Classifieds : BaseRootPage
{

    #region Event Handlers

    protected override void OnInit(EventArgs e)
    {
        // Runs before the content fetches so a disabled module never loads them.
        authorizationCheck();
        phLeft.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.ClassifiedLeftURL)));
        phTop.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.ClassifiedTopURL)));
        phBottom.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.ClassifiedBottomURL)));
        base.OnInit(e);
    }

    /// <summary>
    /// Validates if classifieds module is enabled, otherwise redirect to home
    /// </summary>
    private void authorizationCheck()
    {
        if (!ConfigHelper.Classifieds.Enable)
        {
            // Passing true ends the response, so OnInit stops here.
            Response.Redirect(URLs.RootHomeURL,true);
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {   
    }
    #endregion
}
