using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;

public partial class Root_Admin_Controls_listSitesSelective : SelectiveFullGridViewUserControl<Site, String>
{
    /// <summary>
    /// This switches the whole grid on or off, including every row checkbox.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return GridView1.Enabled;
        }
        set
        {
            GridView1.Enabled = value;
        }
    }


    protected override BaseManager<Site, string> Manager
    {
        get
        {
            return SiteManager.Instance;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void ObjectDataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
    {
        // The count query runs with its parameters cleared, so the sort clause is added only for
        // the data select, and every page comes back ordered by site name.
        if (e.ExecutingSelectCount)
        {
            e.InputParameters.Clear();            
        }
        else
        {
            e.InputParameters["sortClause"] = "SiteName";
        }
    }


    /// <summary>
    /// Selects or unselects all controls
    /// </summary>
    protected void cbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        //find my select all checkbox
        CheckBox cbSelectAll = (CheckBox)sender;
        //get the parent of the checkbox
        GridViewRow gvr = (GridViewRow)cbSelectAll.NamingContainer;
        //find my gridview
        GridView gv = (GridView)gvr.NamingContainer;
        //find all the checkboxes in the gridview rows and set their checked value to the same as the select all checkbox
        foreach (GridViewRow r in gv.Rows)
        {
            // Every data row must hold a CheckBox with this ID, or the next line throws a
            // NullReferenceException.
            CheckBox cb = (CheckBox)r.FindControl("selectedFlg");
            // The grid's Rows collection holds only the rows of the current page, so rows on other
            // pages keep their state.
            cb.Checked = cbSelectAll.Checked;
        }
    }
}
