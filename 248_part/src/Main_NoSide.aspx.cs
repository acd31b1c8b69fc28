/*
 * Master page code-behind that derives from BaseMasterPage and adds only an empty load handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;

public partial class _template_1024px_Main_NoSide : BaseMasterPage
{
    /// <summary>
    /// Empty, so loading this master page runs no code of its own here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
