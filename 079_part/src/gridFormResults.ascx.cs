/*
 * Lists FormResults records in the shared editable grid, supplying its manager, edit-control path
 * and translated labels. Rows are limited to the current site and, when search text is present, to
 * a text match. Each data row gets a tooltip built from its results.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

/// <summary>
/// Code behind for grid user control of FormResults
/// </summary>
public partial class Controls_Form_gridFormResults : BaseEditGridView<FormResults, Guid>
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The base grid gets its records through this single shared manager instance.
    /// </summary>
    protected override ORMapperBasedManager<FormResults, Guid> Manager
    {
        get { return FormResultsManager.Instance; }
    }

    public override string EditUserControlPath
    {
        get { return URLs.Controls.EditFormResultsControlURL; }
    }
    
    public override string DataObjectName
    {
        get { return TH.Translate(this, "Text_FormResults"); }
    }

    public override string NoObjectsFoundText
    {
        get { return TH.Translate(this, "Text_NoFormResults"); }
    }

    public override string FindObjectsText
    {
        get { return TH.Translate(this, "Text_FindFormResults"); }
    }

    public override string AddNewObjectText
    {
        get { return TH.Translate(this, "Text_AddNewFormResults"); }
    }

    /// <summary>
    /// Where condition for object view page
    /// </summary>
    /// <returns>The where expression.</returns>
    protected override string GetWhereExpression()
    {
        StringBuilder whereExpression = new StringBuilder();
        // Doubling quotes keeps the value inside the literal, so site a'b gives SiteName = 'a''b';
        // a null site name becomes an empty string.
        whereExpression.AppendFormat("SiteName = '{0}'", (SiteHelperObject.SiteName ?? string.Empty).Replace("'", "''"));

        // Empty search text leaves only the site filter.
        if (SearchBox.Text.Length > 0)
        {
            // For search text x, this adds " AND (Results LIKE '%x%' OR FormName LIKE '%x%')".
            whereExpression.AppendFormat(" AND (Results LIKE '%{0}%' OR FormName LIKE '%{0}%')", SearchBox.Text.Replace("'", "''"));
        }

        return whereExpression.ToString();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have no FormResults item, so only data rows get a tooltip.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            FormResults data = e.Row.DataItem as FormResults;
            e.Row.ToolTip = TextHelper.Html2ToolTip(data.Results);
        }
    }
}
