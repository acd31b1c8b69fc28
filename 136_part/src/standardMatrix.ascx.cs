using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using ASP;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;


/// <summary>
/// User control that renders the plan comparison table: one column per SubscriptionLevel, with rows
/// for features, limits and subscribe buttons.
/// </summary>
public class Controls_Subscriptions_standardMatrix : DataBoundUserControl<SubscriptionLevel, string>
{
	protected HtmlTableWithColumns table1;

    /// <summary>
    /// Typed view of the profile for the current request.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    /// <summary>
    /// Typed view of the running application instance.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get { return (global_asax)Context.ApplicationInstance; }
    }

    //##################### Methods #########################

    protected override void FillControlsFromList(IList<SubscriptionLevel> list)
    {
        base.FillControlsFromList(list);
        // An empty or null list builds no table at all, so no rows or columns are added.
        if (list != null && list.Count > 0)
        {
            ConstructTable(table1, list);
        }
    }

    /// <summary>
    /// The table is cleared and rebuilt from the list on every call. Both arguments must be
    /// non-null.
    /// </summary>
    protected void ConstructTable(HtmlTable table, IList<SubscriptionLevel> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException("list");
        }

        if (table == null)
        {
            throw new ArgumentNullException("table");
        }
        
        HtmlTableColumn column;
        
        //add columns specifiying width of each column
        column = new HtmlTableColumn();
        column.Attributes.Add("class", "firstColumn");
        table1.Columns.Add(column);
        foreach (SubscriptionLevel level in list)
        {
            column = new HtmlTableColumn();
            column.Attributes.Add("class", string.Format("levelColumn{0}", (level.IsDefault) ? " default" : ""));
            // Each level column gets an equal share of the width, rounded to a whole percent: with
            // 3 levels, 1/3 * 100 = 33.33 is written as "33%". The first column gets no width. The
            // loop never runs for an empty list, so there is no division by zero.
            column.Style.Add(HtmlTextWriterStyle.Width, string.Format("{0:0}%", 1f / list.Count * 100f));
            table1.Columns.Add(column);
        }


        //header columns and strings
        table.Rows.Clear();

        //header containing names of subscription levels (name of columns)
        AddHeaderRow(table, list);

        //if there is any description set, add description as a second row
        if (isDescriptionPresent(list))
        {
            // The description row is added only when at least one level has a description. If it
            // is added, levels without one get an empty literal cell.
            AddDescriptionRow(table, list);
        }
        
        //add rows with checkboxes and capabilities for each level
        AddCheckBoxRow(table, list, "IncludeVideos");
        AddCheckBoxRow(table, list, "IncludeAudio");
        AddCheckBoxRow(table, list, "IncludeBlog");
		AddCheckBoxRow(table, list, "IncludeForms");
		AddCheckBoxRow(table, list, "IncludeUsers");
        AddCheckBoxRow(table, list, "IncludePayPal");
        // Every row starts with one label cell and then has exactly one cell per level, in list
        // order. This keeps the cells lined up with the columns added above.
        AddNumberOfMediaRow(table, list);   //not boolean, print the actual maximum value
        AddQuotaRow(table, list);   //not boolean, print the actual maximum value

        //empty cell, paypal logo and buttons
        AddSubscribeButtonsRow(table, list);
    }

    /// <summary>
    /// Returns true as soon as any level has a non-empty description. It returns false for an empty
    /// list.
    /// </summary>
    private bool isDescriptionPresent(IList<SubscriptionLevel> list)
    {
        foreach (SubscriptionLevel secondaryLevel in list)
        {
            if (!string.IsNullOrEmpty(secondaryLevel.Description))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds header with names of all subscription levels.
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing all level instances to add.</param>
    protected void AddHeaderRow(HtmlTable table, IList<SubscriptionLevel> list)
    {
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell1 = new HtmlTableCell("th");
        // This run of non-breaking spaces keeps the empty corner header cell from collapsing to
        // zero width.
        cell1.Controls.Add(new LiteralControl("&nbsp;&nbsp;&nbsp;&nbsp;" +
            "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"));
        cell1.Attributes.Add("class", "emptyCell");
        row.Cells.Add(cell1);

        foreach (SubscriptionLevel level in list)
        {
            HtmlTableCell cell = new HtmlTableCell("th");
            cell.Controls.Add(new LiteralControl(level.Name));
            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    /// <summary>
    /// Adds row with checkboxes selected or not depending on corresponding property in SubscriptionLevel objects.
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing subscription levels.</param>
    /// <param name="propertyName">The name of the boolean property of the SubscriptionLevel object.
    /// It will be used to display the checkbox.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="table"/> cannot be null.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="list"/> cannot be null.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="propertyName"/> cannot be null.</exception>
    /// <exception cref="System.InvalidOperationException"><see cref="SubscriptionLevel"/> instances stored in <paramref name="list"/>
    /// doesn't contain a property <paramref name="propertyName"/>.</exception>
	protected void AddCheckBoxRow(HtmlTable table, IList<SubscriptionLevel> list, string propertyName)
    {
        if (table == null)
        {
            throw new ArgumentNullException("table");
        }

        if (list == null)
        {
            throw new ArgumentNullException("list");
        }

        // An empty name is rejected with ArgumentNullException as well as a null one.
        if (string.IsNullOrEmpty(propertyName))
        {
            throw new ArgumentNullException("propertyName");
        }

        // The first cell holds the translated text for the property name itself. Each checkbox
        // property name therefore also needs a translation entry.
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Attributes.Add("class", "firstColumnCell");
        cell.Controls.Add(new LiteralControl(TH.Translate(this, propertyName)));
        row.Cells.Add(cell);

        foreach (SubscriptionLevel level in list)
        {
            cell = new HtmlTableCell("td");

            // The lookup uses each level's runtime type, so a property declared only on a derived
            // type of SubscriptionLevel is still found.
            PropertyInfo property = level.GetType().GetProperty(propertyName);

            if (property == null)
            {
                throw new InvalidOperationException(
                    string.Format("Type '{0}' does not implement property with name '{1}'", level.GetType(), propertyName));
            }

            // A null value shows as unchecked. A property that is not bool or bool? makes the cast
            // throw InvalidCastException.
            bool isSelected = (bool?)property.GetValue(level, null) ?? false;

            if (isSelected)
            {
                //add image of checked checkbox
				Image image = new Image
				{
					ImageUrl = "~/Pictures/check16.png",
				};

				cell.Controls.Add(image);
            }
            else
            {
                //add empty cell
                cell.Controls.Add(new LiteralControl("&nbsp;"));
            }

            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    /// <summary>
    /// Adds row containing descriptions specifiedfor each subscription level.
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing all level instances to add.</param>
    protected void AddDescriptionRow(HtmlTable table, IList<SubscriptionLevel> list)
    {
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Attributes.Add("class", "emptyCell");
        cell.Controls.Add(new LiteralControl("&nbsp;"));
        row.Cells.Add(cell);

        foreach (SubscriptionLevel level in list)
        {
            cell = new HtmlTableCell("td");
            cell.Controls.Add(new LiteralControl(level.Description));
            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    /// <summary>
    /// Adds row showing number of media a subscriber on that level can have on her porfolio.
    /// The values are expressed as integers or as string &quot;unlimited&quot;.
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing all level instances to add.</param>
    protected void AddNumberOfMediaRow(HtmlTable table, IList<SubscriptionLevel> list)
    {
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Attributes.Add("class", "firstColumnCell");
        cell.Controls.Add(new LiteralControl(TH.Translate(this, "Text_MaxNumberOfMedia")));
        row.Cells.Add(cell);
        
        foreach (SubscriptionLevel level in list)
        {
            cell = new HtmlTableCell("td");

            // A null NumberOfMedia means no limit and shows the translated "unlimited" text. A
            // limit of 0 still shows as "0".
            string value = (level.NumberOfMedia != null) ?
                level.NumberOfMedia.Value.ToString() : TH.Translate(this, "Text_Unlimited");

            cell.Controls.Add(new LiteralControl(value));
            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    /// <summary>
    /// Adds row showing the maximum storage size subscriber on that level can have on their media.
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing all level instances to add.</param>
    protected void AddQuotaRow(HtmlTable table, IList<SubscriptionLevel> list)
    {
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Attributes.Add("class", "firstColumnCell");
        cell.Controls.Add(new LiteralControl(TH.Translate(this, "Text_Storage")));
        row.Cells.Add(cell);

        foreach (SubscriptionLevel level in list)
        {
            cell = new HtmlTableCell("td");

            // A quota of 500 shows as "500 MB". A null quota shows the translated "unlimited"
            // text.
            string value = (level.QuotaInMB != null) ? level.QuotaInMB.Value + " MB" :
                TH.Translate(this, "Text_Unlimited");

            cell.Controls.Add(new LiteralControl(value));
            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    /// <summary>
    /// Adds empty cell, PayPal logo and the cells in which subscribe buttons will appear
    /// (user control UserControls.ListBtnSubscribe is created using <see cref="TemplateControl.LoadControl(string)"/>).
    /// </summary>
    /// <param name="table">Table to add the row into.</param>
    /// <param name="list">List containing all level instances to add.</param>
    protected void AddSubscribeButtonsRow(HtmlTable table, IList<SubscriptionLevel> list)
    {
        HtmlTableRow row = new HtmlTableRow();
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Attributes.Add("class", "emptyCell");

        //add a PayPal logo
		Image image = new Image
		{
			ImageUrl = "~/Pictures/Subscriptions/PayPal_mark_50x34.gif",
		};

		cell.Controls.Add(image);
        row.Cells.Add(cell);

        foreach (SubscriptionLevel level in list)
        {
            cell = new HtmlTableCell("td");

            //free and default subscription has no subscribe button
            if (!level.IsFreeOrDefault)
            {
                // A new button control is loaded for each paid level. Its DataSource must be set
                // before DataBind so the button is bound to that level.
                UserControls.ListBtnSubscribe btSubscribe = (UserControls.ListBtnSubscribe)LoadControl(
                    MediaLibrarianCore.Helpers.URLs.Controls.ListButtonSubscribeControlURL);

                btSubscribe.DataSource =  level;

                btSubscribe.DataBind();

				cell.Controls.Add(btSubscribe);
            }
            else
            {
                // This replaces the plain cell with the free-cell styling. It applies to every
                // free or default level, not only the first one.
                cell.Attributes.Add("class", "freeCell");
                //for free subscription, we display a text instead of the button
                cell.Controls.Add(new LiteralControl(TH.Translate(this, "Text_Free")));

                // The trial-period explanation appears only under free or default levels, never
                // under paid ones.
                if (SiteHelperObject.SiteObject.IsOnSubscriptionTrailPeriod())
                {
                    HtmlGenericControl div = new HtmlGenericControl("div");
                    div.Attributes.Add("class", "freeCell-expl");
                    div.Controls.Add(new LiteralControl(TH.Translate(this, "Text_FreeExplanation")));
                    cell.Controls.Add(div);
                }
            }
            row.Cells.Add(cell);
        }

        table.Rows.Add(row);
    }

    //###################### Events ###########################

    protected void Page_Load(object sender, EventArgs e) { }
}
