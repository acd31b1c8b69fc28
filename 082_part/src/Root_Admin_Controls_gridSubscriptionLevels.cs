/*
 * Admin grid of subscription levels, built on the generic edit grid base, whose overrides supply
 * the manager, edit control path and display texts. GetWhereExpression builds a SQL-style filter
 * from either the current subscription level ID or the search box text. A per-row checkbox sets or
 * clears a level's free flag, saves it, then refreshes the grid. Two helpers render null limits as
 * an unlimited text.
 */
using System;
using System.Text;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

using MediaLibrarianWeb.CustomWebControls;

public class Root_Admin_Controls_gridSubscriptionLevels : BaseEditGridView<SubscriptionLevel, string>
{
    protected GridViewEx GridView1;

    protected override ORMapperBasedManager<SubscriptionLevel, string> Manager { get { return SubscriptionLevelManager.Instance; } }
    public override string EditUserControlPath { get { return MediaLibrarianCore.Helpers.URLs.Controls.EditSubscriptionLevelControlURL; } }

    public override string DataObjectName { get { return TH.Translate("CommonStrings", "SubscriptionLevel"); } }
    public override string NoObjectsFoundText { get { return TH.Translate(this, "Text_NoSubscriptionLevels"); } }
    public override string FindObjectsText { get { return TH.Translate(this, "Text_FindSubscriptionLevels"); } }
    public override string AddNewObjectText { get { return TH.Translate(this, "Text_AddNewSubsctiptionLevel"); } }

    protected override string GetWhereExpression()
    {
        StringBuilder whereClause = new StringBuilder();

        // A current subscription level ID takes precedence, so the search box is ignored while one
        // is set; with neither, the result is empty.
        if (!string.IsNullOrEmpty(StateHelper.GetCurrentSubscriptionLevelID()))
        {
            whereClause.AppendFormat("SubscriptionLevelID = '{0}'", StateHelper.GetCurrentSubscriptionLevelID().Replace("'", "''"));
        }
        else if (SearchBox.Text.Length > 0)
        {
            // Quotes are doubled so the text stays inside each literal; the same value matches the
            // ID exactly or appears anywhere in Name or Description.
            whereClause.AppendFormat("SubscriptionLevelID = '{0}' OR Name LIKE '%{0}%' OR Description LIKE '%{0}%'", SearchBox.Text.Replace("'", "''"));
        }

        return whereClause.ToString();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void cbFree_Changed(object sender, EventArgs e)
    {
        CheckBox checkBox = (CheckBox)sender;

        // The checkbox sits in a grid row, so its naming container gives the row index that
        // selects the row's data key.
        GridViewRow row = checkBox.NamingContainer as GridViewRow;
        String _kj_id = (String)GridView1.DataKeys[row.RowIndex].Value;

        SubscriptionLevel box = SubscriptionLevelManager.Instance.Retrieve(_kj_id);

        if (box == null)
        {
            throw new InvalidOperationException(string.Format("Subscription with ID: '{0}' could not be found", _kj_id));
        }

        // Checking goes through MarkAsFree, while unchecking only clears the flag and saves.
        if (checkBox.Checked)
        {
            SubscriptionLevelManager.Instance.MarkAsFree(box);
        }
        else
        {
            box.IsFree = false;

            SubscriptionLevelManager.Instance.Save(box);
        }

        UpdateGrid();
    }

    protected string GetNumberOrUnlimited(Int32? number)
    {
        if (!number.HasValue)
        {
            return TH.Translate(this, "Text_Unlimited");
        }
        else
        {
            return number.ToString();
        }
    }

    /// <summary>
    /// A null quota means unlimited; otherwise 250 becomes "250 MB".
    /// </summary>
    protected string GetNumberOrUnlimitedQuota(Int32? quota)
    {
        if (!quota.HasValue)
        {
            return TH.Translate(this, "Text_Unlimited_Quota");
        }
        else
        {
            return String.Format("{0} MB", quota);
        }
    }
}
