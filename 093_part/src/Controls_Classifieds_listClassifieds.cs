/*
 * Lists classified ads in a pageable, sortable grid filtered by the search panel's controls, with
 * an ObjectDataSource pulling rows from the shared classifieds runtime manager. Each data-bound
 * request runs the data source's Selecting handler, which builds a SQL sort clause and a where
 * clause from the current control values. The sort clause comes from whichever sort link button is
 * disabled, so exactly one of them must be disabled before any select runs. Search, reset, sort,
 * page-size and check-box events all funnel into UpdateGrid, which rebinds from the first page.
 * Pre-render hides compensation UI by configuration and shows the reset button only while a filter
 * field holds a value.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianWeb.CustomWebControls;
using System.Globalization;
using UserControls;

public class Controls_Classifieds_listClassifieds : System.Web.UI.UserControl
{
	protected TextBoxPlus txtSearch;
	protected Controls_Classifieds_ddClassifiedCategory ddClassifiedCategory;
	protected Literal litCompensationMin;
	protected TextBoxPlus txtCompensationMin;
	protected CompareValidator cbCompensationMin;
	protected HtmlGenericControl liCompensationMin;
	protected Literal litCompensationMax;
	protected TextBoxPlus txtCompensationMax;
	protected CompareValidator cbCompensationMax;
	protected CompareValidator cbCompensationMax2;
	protected HtmlGenericControl liCompensationMax;
	protected Button btnSearch;
	protected Button btnReset;
	protected FixedCheckBox cbShowMine;
	protected FixedCheckBox cbOnlyWithPicture;
	protected ImageButton imgExpandSearch;
	protected Panel panelSearchHeader;
	protected Controls_ddCountry ddCountry;
	protected TextBoxPlus txtState;
	protected TextBoxPlus txtCity;
	protected Controls_Classifieds_listEditCustomFields ListEditCustomFields1;
	protected Panel panelSearchContent;
	protected AjaxControlToolkit.CollapsiblePanelExtender cpeSearch;
	protected LinkButton btnSortByRecentlyCreated;
	protected LinkButton btnSortByRecentlyUpdated;
	protected LinkButton btnSortByMostViewed;
	protected LinkButton btnSortByCompensation;
	protected HtmlGenericControl spanSortButtons;
	protected Controls_pageSize PageSize1;
	protected MediaLibrarianWeb.CustomWebControls.GridViewEx GridView1;
	protected ObjectDataSource ObjectDataSource1;

	protected ProfileCommon Profile
	{
		get
		{
			return Context.Profile as ProfileCommon;
		}
	}

	new protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return this.Context.ApplicationInstance as ASP.global_asax;
		}
	}

	/// <summary>
	/// Sets localized labels with the current culture's currency symbol and disables the
	/// created-date sort button as the default selection, so getSortClause has a button to find.
	/// The show-mine box is shown only when a current site name exists; its label depends on
	/// whether the user is an admin.
	/// </summary>
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);
		this.GridView1.ExtraPagingInfoText = "&nbsp;|&nbsp; " + String.Format(TH.Translate(this, "Text_DisplayingPage"), ClassifiedManager.Instance.GetComponentName(null));
		string symbol = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
		litCompensationMax.Text = String.Format(TH.Translate(this, "Text_Max"), symbol);
		litCompensationMin.Text = String.Format(TH.Translate(this, "Text_Min"), symbol);

		preselectSortButton(btnSortByRecentlyCreated);

		cbShowMine.Text = SecurityHelper.IsCurrentUserAnAdmin() ? TH.Translate(this, "Text_ShowOnlyMine") : TH.Translate(this, "Text_ShowOnlyPostedByThisSite");
		cbShowMine.Visible = !String.IsNullOrEmpty(SiteHelper.GetCurrentSiteName());
	}
	protected void Page_Load(object sender, EventArgs e)
	{
	}
	/// <summary>
	/// Hands the data source the shared runtime manager singleton as its object, so the data source
	/// does not construct an instance of its own.
	/// </summary>
	protected void DataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
	{
		e.ObjectInstance = ClassifiedsRuntimeManager.Instance;
	}
	/// <summary>
	/// The count select runs with no input parameters; only the row select receives the sortClause
	/// and whereClause parameters.
	/// </summary>
	protected void DataSource1_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
	{
		if (e.ExecutingSelectCount)
		{
			e.InputParameters.Clear();
			return;
		}
		e.InputParameters["sortClause"] = getSortClause();

		StringBuilder whereClause = new StringBuilder();

		// expiration date
		whereClause.AppendFormat(CultureInfo.InvariantCulture, "ExpirationDate >= '{0:yyyyMMdd}'", DateTime.Now);
		// Keeps only rows whose site has a matching Site row with IsHidden null or '0'; ads from
		// hidden or missing sites drop out.
		whereClause.Append(" AND (EXISTS(SELECT [Site].IsHidden FROM [Site] WHERE [Site].SiteName = Classified.SiteName AND ([Site].IsHidden IS NULL OR [Site].IsHidden = '0')))");
		// only my
		string currentSite = SiteHelper.GetCurrentSiteName();
		// Visible is checked as well as Checked, so a box hidden because no site name exists never
		// narrows the results.
		if (cbShowMine.Visible && cbShowMine.Checked && !String.IsNullOrEmpty(currentSite))
		{
			whereClause.AppendFormat(" AND SiteName = '{0}'", currentSite);
		}
		// filter
		string filter = GetWhereClause();
		if (!String.IsNullOrEmpty(filter))
		{
			whereClause.AppendFormat(" AND ({0})", filter);
		}

		e.InputParameters["whereClause"] = whereClause.ToString();
	}
	protected string GetTitle(Classified classified)
	{
		if (classified == null) return String.Empty;
		return classified.Title;
	}
	/// <summary>
	/// Picks the singular label only when the feedback count is exactly 1; 0 and 2 both use the
	/// plural.
	/// </summary>
	protected string GetComments(Classified classified)
	{
		if (classified == null) return String.Empty;
		int count = classified.ClassifiedFeedbackList.Count;
		return String.Format("{0} {1}", count, count == 1 ? TH.Translate("CommonStrings", "Comment") : TH.Translate("CommonStrings", "Comments"));
	}
	/// <summary>
	/// Free ads show the free label even if a compensation is stored. A paid ad with no value shows
	/// the N/A text; otherwise the value is formatted as currency in the current culture.
	/// </summary>
	protected string GetCompensation(Classified classified)
	{
		if (classified == null) return String.Empty;
		if (!classified.IsFree)
		{
			if (!classified.Compensation.HasValue)
			{
				return TH.Translate(this, "Text_NA");
			}
			return classified.Compensation.Value.ToString("C");
		}
		else
		{
			return TH.Translate(this, "Text_Free");
		}
	}
	protected string GetViews(Classified classified)
	{
		if (classified == null) return String.Empty;
		// A null view count formats as an empty number and takes the plural label, since null == 1
		// is false.
		int? views = classified.Views;
		return String.Format("{0} {1}", views, views == 1 ? TH.Translate(this, "Text_View") : TH.Translate(this, "Text_Views"));
	}

	/// <summary>
	/// Joins every filled-in filter with AND, adding the separator only once the builder is
	/// non-empty. For example, category 3 with minimum 10 and nothing else yields "CategoryID = '3'
	/// AND Compensation &gt;= '10'". It returns an empty string when no filter is set.
	/// </summary>
	private string GetWhereClause()
	{
		StringBuilder filter = new StringBuilder();

		// title/description
		if (txtSearch.Text.Length > 0)
		{
			filter.AppendFormat("(Title LIKE '%{0}%' OR Description LIKE '%{0}%' OR SiteName = '{0}')", SqlHelper.CleanValue(txtSearch.Text));
		}

		// category
		if (ddClassifiedCategory.SelectedID > 0)
		{
			filter.AppendFormat("{0}CategoryID = '{1}'", filter.Length > 0 ? " AND " : "", ddClassifiedCategory.SelectedID);
		}

		// compensation
		int? compensationMin = getCompensation(txtCompensationMin.Text);
		int? compensationMax = getCompensation(txtCompensationMax.Text);
		if (compensationMin.HasValue)
		{
			filter.AppendFormat("{0}Compensation >= '{1}'", filter.Length > 0 ? " AND " : "", compensationMin.Value);
		}
		if (compensationMax.HasValue)
		{
			filter.AppendFormat("{0}Compensation <= '{1}'", filter.Length > 0 ? " AND " : "", compensationMax.Value);
		}

		// country
		if (!String.IsNullOrEmpty(ddCountry.SelectedValue))
		{
			filter.AppendFormat("{0}Country = '{1}'", filter.Length > 0 ? " AND " : "", SqlHelper.CleanValue(ddCountry.SelectedValue));
		}

		// state
		if (txtState.Text.Length > 0)
		{
			filter.AppendFormat("{0}State LIKE '{1}%'", filter.Length > 0 ? " AND " : "", SqlHelper.CleanValue(txtState.Text));
		}

		// city
		if (txtCity.Text.Length > 0)
		{
			filter.AppendFormat("{0}City LIKE '{1}%'", filter.Length > 0 ? " AND " : "", SqlHelper.CleanValue(txtCity.Text));
		}

		//with pictures
		if (cbOnlyWithPicture.Checked)
		{
			// The picture filter matches descriptions that contain an img tag, so it relies on
			// pictures being embedded as HTML in Description.
			filter.AppendFormat("{0}Description LIKE '%<img src=%'", filter.Length > 0 ? " AND " : "");
		}

		// UDFs
		string fromUDF = GetWhereClauseFromUDFs();
		if (!String.IsNullOrEmpty(fromUDF))
		{
			filter.AppendFormat("{0}{1}", filter.Length > 0 ? " AND " : "", fromUDF);
		}

		return filter.ToString();
	}
	private int? getCompensation(string text)
	{
		int result;
		if (Int32.TryParse(text, out result))
		{
			return result;
		}
		return null;
	}
	/// <summary>
	/// Builds one condition per custom field that has a non-empty value, pairing the field's Field
	/// value with the comparison text returned by the custom field manager, and joins them with
	/// AND.
	/// </summary>
	private string GetWhereClauseFromUDFs()
	{
		StringBuilder whereClause = new StringBuilder();
		foreach (Controls_Classifieds_CustomField customField in ListEditCustomFields1.GetAllCustomFields())
		{
			ClassifiedCustomField dataObject = customField.GetDataObject();
			string field = dataObject.Field.ToString();
			string value = customField.GetValueAsString();
			if (!String.IsNullOrEmpty(value))
			{
				string comparisonString = ClassifiedsRuntimeManager.Instance.CustomFieldManager.GetDBComparisonString(dataObject, value);
				whereClause.AppendFormat("{0}{1} {2}", whereClause.Length > 0 ? " AND " : "", field, comparisonString);
			}
		}
		return whereClause.ToString();
	}
	/// <summary>
	/// The page size is read from the page-size control on every bind, so a changed selection takes
	/// effect on the next DataBind.
	/// </summary>
	protected void GridView1_DataBinding(object sender, EventArgs e)
	{
		GridView1.PageSize = (int)PageSize1.SelectedValue;
	}
	protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowType == DataControlRowType.DataRow)
		{
			Classified classified = e.Row.DataItem as Classified;
			// Rows posted from the current site, compared case-insensitively, get the "section"
			// CSS class.
			if (String.Compare(classified.SiteName, SiteHelper.GetCurrentSiteName(), true) == 0)
			{
				e.Row.CssClass = "section";
			}
		}
	}
	/// <summary>
	/// Going back to page 0 before binding keeps the grid from sitting on a page index beyond the
	/// end of a smaller result set.
	/// </summary>
	private void UpdateGrid()
	{
		this.GridView1.PageIndex = 0;
		this.GridView1.DataBind();
	}

	/// <summary>
	/// Marks the clicked button as the selected one by disabling it, then rebinds so getSortClause
	/// reads its CommandArgument.
	/// </summary>
	protected void btnSort_Click(object sender, EventArgs e)
	{
		LinkButton linkButton = (LinkButton)sender;
		preselectSortButton(linkButton);
		UpdateGrid();
	}
	protected void PageSize1_SelectedPageSizeChanged(object sender, EventArgs e)
	{
		UpdateGrid();
	}
	protected void btnSearch_Click(object sender, EventArgs e)
	{
		UpdateGrid();
	}
	/// <summary>
	/// Clears the text, drop-down and custom-field filters, then rebinds. The two check boxes keep
	/// their state.
	/// </summary>
	protected void btnReset_Click(object sender, EventArgs e)
	{
		this.txtSearch.Text = String.Empty;
		this.ddClassifiedCategory.SelectedID = 0;
		this.txtCompensationMin.Text = String.Empty;
		this.txtCompensationMax.Text = String.Empty;
		this.ddCountry.SelectedValue = String.Empty;
		this.txtState.Text = String.Empty;
		this.txtCity.Text = String.Empty;
		this.ListEditCustomFields1.ClearControl();
		this.UpdateGrid();
	}
	protected void cbShowMine_CheckedChanged(object sender, EventArgs e)
	{
		UpdateGrid();
	}
	protected void cbOnlyWithPicture_CheckedChanged(object sender, EventArgs e)
	{
		UpdateGrid();
	}
	/// <summary>
	/// The compensation column, min/max inputs and compensation sort button follow the same
	/// DisplayCompensation setting. The reset button appears only while a text, category, country
	/// or custom-field filter is set.
	/// </summary>
	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);
		if (!ConfigHelper.Classifieds.DisplayCompensation)
		{
			hideColumn("Compensation");
		}
		liCompensationMax.Visible = ConfigHelper.Classifieds.DisplayCompensation;
		liCompensationMin.Visible = ConfigHelper.Classifieds.DisplayCompensation;
		btnSortByCompensation.Visible = ConfigHelper.Classifieds.DisplayCompensation;
		btnReset.Visible = txtSearch.Text.Length > 0 || ddClassifiedCategory.SelectedID > 0 || txtCompensationMin.Text.Length > 0 || txtCompensationMax.Text.Length > 0 || ddCountry.SelectedValue != String.Empty || txtState.Text.Length > 0 || txtCity.Text.Length > 0 || ListEditCustomFields1.IsDirty();
	}

	/// <summary>
	/// The disabled link button is the selected sort, and its CommandArgument is used directly as
	/// the SQL sort clause. The first disabled one wins, and the method throws if none is disabled.
	/// </summary>
	private string getSortClause()
	{
		foreach (Control control in spanSortButtons.Controls)
		{
			if (control is LinkButton && !((LinkButton)control).Enabled)
			{
				return ((LinkButton)control).CommandArgument;
			}
		}
		throw new InvalidOperationException("Could not get sort clause. At least one link button has to be disabled = selected.");
	}
	/// <summary>
	/// Disables and styles the given button and enables every other link button in the sort span,
	/// matching by ID. This keeps exactly one button selected.
	/// </summary>
	private void preselectSortButton(LinkButton linkButton)
	{
		foreach (Control control in spanSortButtons.Controls)
		{
			if (control is LinkButton)
			{
				LinkButton linkButton2 = (LinkButton)control;
				linkButton2.Enabled = linkButton2.ID != linkButton.ID;
				linkButton2.CssClass = !linkButton2.Enabled ? "btnDisabled" : "";
			}
		}
	}
	private void hideColumn(string headerText)
	{
		DataControlField column = this.getColumn(headerText);
		if (column != null)
			column.Visible = false;
	}
	/// <summary>
	/// Returns the first grid column whose header text matches case-insensitively, or null for an
	/// empty name or no match, which hideColumn then ignores.
	/// </summary>
	private DataControlField getColumn(string headerText)
	{
		if (String.IsNullOrEmpty(headerText)) return null;

		foreach (DataControlField column in GridView1.Columns)
		{
			if (String.Compare(column.HeaderText, headerText, true) == 0)
			{
				return column;
			}
		}
		return null;
	}
}
