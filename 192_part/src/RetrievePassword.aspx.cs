using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class RetrievePassword : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Overrides the base authorization check so visitors who are not signed in can reach this
    /// page.
    /// </summary>
    protected override bool IsCurrentRequestAuthorized()
    {
        return true;
    }
}
