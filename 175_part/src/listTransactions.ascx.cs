/*
 * Admin user control whose object data source lists subscription transactions through the shared
 * transaction manager, passing no parameters to the count query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;

public partial class Root_Admin_Controls_listTransactions : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void DataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Hands the data source the existing singleton rather than letting it construct a new
        // manager object.
        e.ObjectInstance = SubscriptionTransactionManager.Instance;
    }
    protected void DataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        if (e.ExecutingSelectCount == true)
        {
            // The data source matches its count method by parameter names, so clearing them makes
            // it call the count method with no arguments.
            e.InputParameters.Clear();
        }
    }
}
