/*
 * An admin user control that shows event log entries in a paged grid, filtered by a type dropdown
 * and a free-text search, and that can delete every entry. Each filter change or button click
 * calls updateGrid, which returns to the first page and rebinds. Rebinding makes the
 * ObjectDataSource raise Selecting, where GetWhereClause builds a filter string from the current
 * control values and passes it as the single select parameter. The data object is always the
 * shared EventLogManager.Instance, supplied in ObjectCreating.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;


/// <summary>
/// Root_Admin_Controls_viewEventLog class.
/// </summary>
public class Root_Admin_Controls_viewEventLog : System.Web.UI.UserControl {
    /// <summary>
    /// ddEvenLogType1 control.
    /// </summary>
    protected global::Admin_Controls_ddEvenLogType ddEvenLogType1;
    
    /// <summary>
    /// btnDeleteAll control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnDeleteAll;
    
    /// <summary>
    /// txtSearch control.
    /// </summary>
    protected global::zalnoRo.WebControls.TextBoxPlus txtSearch;
    
    /// <summary>
    /// btnSearch control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnSearch;
    
    /// <summary>
    /// btnReset control.
    /// </summary>
    protected global::System.Web.UI.WebControls.Button btnReset;
    
    /// <summary>
    /// GridView1 control.
    /// </summary>
    protected global::MediaLibrarianWeb.CustomWebControls.GridViewEx GridView1;
    
    /// <summary>
    /// DataSource1 control.
    /// </summary>
    protected global::System.Web.UI.WebControls.ObjectDataSource DataSource1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        // Evaluates the delete-all button's data-binding expressions during init, before postback
        // events run.
        this.btnDeleteAll.DataBind();
    }
    
    protected void DataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e) {
        // Hands the data source the shared manager rather than letting it construct its own
        // object.
        e.ObjectInstance = EventLogManager.Instance;
    }
    
    protected void ddUser_SelectedIndexChanged(object sender, EventArgs e) {
        this.updateGrid();
    }
    
    protected void ddEvenLogType1_SelectedIndexChanged(object sender, EventArgs e) {
        this.updateGrid();
    }
    
    protected void btnSearch_Click(object sender, EventArgs e) {
        this.updateGrid();
    }
    
    protected void btnDeleteAll_Click(object sender, EventArgs e) {
        // Every row with a non-null ID matches, so all entries are removed before the grid is
        // refreshed.
        EventLogManager.Instance.Delete("EventLogID IS NOT NULL");
        this.updateGrid();
    }
    
    protected override void OnPreRender(EventArgs e) {
        base.OnPreRender(e);
        // Set at prerender so it reflects the text after any click handler has run; once reset
        // clears the search, the button hides.
        this.btnReset.Visible = this.txtSearch.Text.Length > 0;
    }
    
    protected void btnReset_Click(object sender, EventArgs e) {
        this.txtSearch.Text = string.Empty;
        this.updateGrid();
    }
    
    private void updateGrid() {
        // Going back to page zero matters because a new filter may return fewer pages than the
        // current index.
        this.GridView1.PageIndex = 0;
        this.GridView1.DataBind();
    }
    
    protected void DataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e) {
        ObjectDataSourceView view = (ObjectDataSourceView)sender;
        // The count call receives no parameters, while the data call must have exactly one, which
        // receives the where clause.
        if (e.ExecutingSelectCount) {
            e.InputParameters.Clear();
            return;
        }
        if (view.SelectParameters.Count != 1) {
            throw new HttpException("ObjectDataSource is expected to have one select parameter.");
        }
        e.InputParameters[view.SelectParameters[0].Name] = this.GetWhereClause();
    }
    
    protected virtual string GetWhereClause() {
        StringBuilder where = new StringBuilder();
        // " AND " is prefixed only when the builder already holds text, so type Error plus search
        // x gives "Type = 'Error' AND (Source LIKE '%x%' OR ...)".
        if (this.ddEvenLogType1.IsSelected) {
            where.AppendFormat("{0}Type = '{1}'", where.Length > 0 ? " AND " : "", this.ddEvenLogType1.SelectedValue);
        }
        if (this.txtSearch.Text.Length > 0) {
            // Doubling quotes keeps the text inside the string literal, so O'Neil becomes O''Neil.
            string search = this.txtSearch.Text.Replace("'", "''");
            where.AppendFormat("{0}(Source LIKE '%{1}%' OR Event LIKE '%{1}%' OR Description LIKE '%{1}%')", where.Length > 0 ? " AND " : "", search);
        }
        // Returns an empty string when neither filter is active.
        return where.ToString();
    }
    
    protected void GridView_RowDataBound(object sender, GridViewRowEventArgs e) {
        if (e.Row.RowType == DataControlRowType.DataRow) {
            EventLog eventLog = e.Row.DataItem as EventLog;
            Image imgType = e.Row.FindControl("imgType") as Image;
            // Each entry's icon is a gif named after its Type, so a Warning entry maps to
            // ~/Pictures/Event/Warning.gif.
            imgType.ImageUrl = string.Format("~/Pictures/Event/{0}.gif", eventLog.Type);
        }
    }
}
