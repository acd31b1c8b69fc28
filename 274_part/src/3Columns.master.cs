/*
 * Page class deriving from BaseRootMasterPage; its only member is an empty load handler, so it
 * adds no behaviour.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Telerik.Web.UI;
using System.Web.Services;

public partial class _template_Root_IntegralPink_3Columns : BaseRootMasterPage
{

    /// <summary>
    /// Loading the page runs no steps of its own here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
