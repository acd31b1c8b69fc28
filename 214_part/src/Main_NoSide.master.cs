/*
 * Master page code-behind that inherits BaseMasterPage and adds no behavior of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;

public partial class _template_Aquatic_Plants_Main_NoSide : BaseMasterPage {

    /// <summary>
    /// Empty load handler, so page loads run unchanged.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {

    }
}
