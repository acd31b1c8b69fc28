/*
 * On every load, including postbacks, binds the main help topics to helpContent1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

public partial class Help_Default : System.Web.UI.Page
{
    protected override void OnLoad(EventArgs e)
    {
        // Base OnLoad runs first so Load handlers fire before data binding.
        base.OnLoad(e);
        helpContent1.DataSource = HelpManager.Instance.GetMainHelpTopics();
        helpContent1.DataBind();
    }
}
