/*
 * Renders a site's media categories grouped by year: a year repeater is bound from
 * MediaCategoryManager, and each year's categories come from GetMediaCategoriesForYear. Setting
 * SelectedMediaCategory binds on demand, then marks the matching category's list item. GetDisplay
 * shows only the query-string year, or the first year when none is given.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MediaLibrarianCore;

using PrinoRen;

public class Controls_listMediaCategories : BaseUserControl
{
	protected Repeater rptMediaCategoriesYears;

#region Properties

	public int? CurrentYear
	{
		get
		{
			int year;
			// A missing or non-numeric year fails the parse and yields null.
			if (Int32.TryParse(this.Request.QueryString["year"], out year))
				return year;

			return null;
		}
	}

	public MediaCategory SelectedMediaCategory
	{
		set
		{
			// Binding first guarantees the nested items exist to be searched.
			EnsureDataBound();
			foreach (RepeaterItem parentItem in rptMediaCategoriesYears.Items)
			{
				var rptMediaCategories = parentItem.FindControl("rptMediaCategories") as Repeater;
				foreach (RepeaterItem childItem in rptMediaCategories.Items)
				{
					var hfCategoryID = childItem.FindControl("hfCategoryID") as HiddenField;
					var liElement = childItem.FindControl("liElement") as HtmlGenericControl;
					Guid categoryId;
					if (GuidHelper.TryParseGuid(hfCategoryID.Value, out categoryId))
					{
						liElement.Attributes["class"] = (value != null && categoryId.Equals(value.MediaCategoryID) ? "selectedMenuItem" : "");
					}
					else
					{
						// Items without a parsable ID lose any earlier selection class.
						liElement.Attributes["class"] = String.Empty;
					}
				}
			}
		}
	}
#endregion Properties

#region Methods

	protected virtual void EnsureDataBound()
	{
		// Binding only when empty keeps repeated selection sets from refetching years.
		if (rptMediaCategoriesYears.Items.Count == 0)
		{
			rptMediaCategoriesYears.DataSource = MediaCategoryManager.Instance.GetAllYears(this.SiteHelperObject.SiteName);
			rptMediaCategoriesYears.DataBind();
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected Collection<MediaCategory> GetMediaCategoriesForYear(int year)
	{
		return MediaCategoryManager.Instance.GetMediaCategoriesForYear(year, this.SiteHelperObject.SiteName);
	}

	protected string GetDisplay(int index, int year)
	{
		if (CurrentYear.HasValue)
		{
			if (CurrentYear.Value != year)
				return "none";
			return "block";
		}

		// Without a query year, only index 0 shows as block.
		if (index != 0)
			return "none";
		return "block";
	}

#endregion Methods
}
