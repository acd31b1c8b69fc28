/*
 * Lists subscription transactions for the current site. The data source uses the shared
 * transaction manager instance, and each data select is given a where clause built from the site
 * name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Controls_Subscriptions_listTransactions : BaseUserControl
{
    protected MediaLibrarianWeb.CustomWebControls.GridViewEx GridView1;
    protected ObjectDataSource DataSource1;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void DataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
    {
        // Supplying the singleton stops the data source from creating its own manager object.
        e.ObjectInstance = MediaLibrarianCore.SubscriptionTransactionManager.Instance;
    }

    protected void DataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        if (e.ExecutingSelectCount)
        {
            // The row-count query runs with no input parameters, so it gets no where clause.
            e.InputParameters.Clear();
            return;
        }

        string siteName = this.SiteHelperObject.SiteName;
        // Single quotes are doubled, so site a'b yields SiteName = 'a''b'; a null name yields
        // SiteName = ''.
        e.InputParameters[@"whereClause"] = string.Format(@"SiteName = '{0}'", siteName == null ? null : siteName.Replace("'", "''"));
    }
}
