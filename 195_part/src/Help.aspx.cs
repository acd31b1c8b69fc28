/*
 * On every load, including postbacks, binds the main help topics from the shared HelpManager
 * instance to the page's help content control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public partial class Root_Help : BaseRootPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Collection<HelpTopic> topics = HelpManager.Instance.GetMainHelpTopics();

        helpContent1.DataSource = topics;
        helpContent1.DataBind();
    }
}
