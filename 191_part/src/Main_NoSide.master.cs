/*
 * Master-page code-behind deriving from BaseMasterPage; its Page_Load handler is empty, adding no
 * load-time behaviour.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

public partial class _template_BabyGreen_Main_NoSide : BaseMasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
