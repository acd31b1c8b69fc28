/*
 * Shows site template thumbnails in a repeater, with an optional category drop-down and keyword
 * box to filter them, and raises TemplateSelected when a thumbnail is clicked. The template list
 * is kept in session state, so it survives postbacks. Each filter change, search or reset calls
 * DataBind, which rebuilds the category list and then binds the repeater to the session list
 * filtered by category and keyword. When EnableEnlargedPreview is set, each thumbnail registers
 * with the tooltip manager as it binds. The tooltip's AJAX callback then builds a larger image
 * button whose click forwards to the original thumbnail. OnPreRender decides whether the
 * filtering, reset and tooltip controls are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using MediaLibrarianCore;
using Telerik.Web.UI;
using MediaLibrarianCore.Helpers;

public class Controls_templateThumbnails : UserControl
{
    protected System.Web.UI.WebControls.DropDownList ddCategories;
    protected zalnoRo.WebControls.TextBoxPlus txtKeyword;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button btnReset;
    protected System.Web.UI.WebControls.Panel phFiltering;
    protected System.Web.UI.WebControls.Repeater rptTemplateThumbnails;
    protected RadToolTipManager RadToolTipManager1;
    protected UpdatePanel upnlTemplateThumbs;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public List<SiteTemplateUI> DataSource
    {
        // The list is stored under a fixed session key, so every instance of this control in one
        // session reads and writes the same list; it is null until set.
        get { return Session["TemplatesDataSource"] as List<SiteTemplateUI>; }
        set { Session["TemplatesDataSource"] = value; }
    }

    public bool DisableFiltering
    {
        get;
        set;
    }

    public List<string> DataSourceCategories
    {
        get;
        set;
    }

    public bool EnableEnlargedPreview
    {
        get;
        set;
    }

    public bool ShowRootTemplates
    {
        get;
        set;
    }

    /// <summary>
    /// Static key into the inherited Events list, shared by all instances, under which
    /// TemplateSelected handlers are stored.
    /// </summary>
    private static readonly object _templateSelectedEventKey = new object();

    public event EventHandler<SiteTemplateEventArgs> TemplateSelected
    {
        add { Events.AddHandler(_templateSelectedEventKey, value); }
        remove { Events.RemoveHandler(_templateSelectedEventKey, value); }
    }

    protected virtual void OnTemplateSelected(SiteTemplateEventArgs e)
    {
        EventHandler<SiteTemplateEventArgs> handler = Events[_templateSelectedEventKey] as EventHandler<SiteTemplateEventArgs>;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    protected override void OnDataBinding(EventArgs e)
	{
        base.OnDataBinding(e);

        // Targets must be cleared before the repeater binds, because btnTemplateThumb_DataBinding
        // adds one target per thumbnail during rptTemplateThumbnails.DataBind below.
        this.RadToolTipManager1.TargetControls.Clear(); // so various lookups back to original data items not performed...
        this.RadToolTipManager1.DataBind();

		this.ddCategories.DataSource = DataSourceCategories;
		this.ddCategories.DataBind();

		// The drop-down is bound first, so its selected value comes from the rebuilt list, where
		// the inserted all-templates entry has an empty value and so applies no category filter.
		this.rptTemplateThumbnails.DataSource = GetFilteredDataSource(this.ddCategories.SelectedValue, this.txtKeyword.Text);
		this.rptTemplateThumbnails.DataBind();
	}

    protected List<SiteTemplateUI> GetFilteredDataSource(string category, string keyword)
	{
		// A null or empty list is returned unchanged, so the repeater may be bound to null.
		if (this.DataSource == null || this.DataSource.Count == 0)
		{
			return this.DataSource;
		}

		if (string.IsNullOrWhiteSpace(category) && string.IsNullOrWhiteSpace(keyword))
		{
			return this.DataSource;
		}

		// A template must pass both tests, and a test is skipped when its input is blank. The
		// keyword is a case-insensitive substring match against any keyword, any category or the
		// name. For example, "blog" matches a template named "MyBlog". A template with no
		// Description never matches a non-blank filter, even on its name.
		var filteredDataSource = DataSource.Where(
			siteTemplate =>
				(
					string.IsNullOrWhiteSpace(category) ? true : (siteTemplate.Description != null && siteTemplate.Description.CategoriesList.Contains(category))
				)
				&&
				(
					string.IsNullOrWhiteSpace(keyword) ? true
                    :
                    (
                        siteTemplate.Description != null &&
                        (
                            siteTemplate.Description.KeywordsList.Any(k => k.IndexOf(keyword, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                            ||
                            siteTemplate.Description.CategoriesList.Any(c => c.IndexOf(keyword, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                            ||
                            siteTemplate.Name.IndexOf(keyword, 0, StringComparison.CurrentCultureIgnoreCase) >= 0
                        )
                    )
                )
		);

		return filteredDataSource.ToList();
	}

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	protected void ddCategories_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.DataBind();
	}

	protected void btnSearch_Click(object sender, EventArgs e)
	{
		this.DataBind();
	}

	/// <summary>
	/// Clearing both filters before rebinding makes GetFilteredDataSource return the whole session
	/// list.
	/// </summary>
	protected void btnReset_Click(object sender, EventArgs e)
	{
		this.ddCategories.ClearSelection();
		this.txtKeyword.Text = string.Empty;
		this.DataBind();
	}

    /// <summary>
    /// e.Value carries the template name that btnTemplateThumb_DataBinding registered for the
    /// hovered thumbnail.
    /// </summary>
    protected void RadToolTipManager1_AjaxUpdate(object sender, ToolTipUpdateEventArgs e)
    {
        // Content is extracted from the clicked element.
        string templateName = e.Value;
        System.Web.UI.WebControls.ImageButton newPreviewComponent = new System.Web.UI.WebControls.ImageButton();
        newPreviewComponent.CommandArgument = templateName;
        newPreviewComponent.ImageUrl = TemplateHelper.GetBigThumbnailAppRelativeURL(ShowRootTemplates, templateName);
        newPreviewComponent.Click += new System.Web.UI.ImageClickEventHandler(btnTemplateThumb_Click);
        // The client click triggers the original thumbnail's click and returns false, so a
        // selection made from the preview goes through the thumbnail's own server click.
        newPreviewComponent.OnClientClick = string.Format("document.getElementById('{0}').click(); return false;", e.TargetControlID);
        newPreviewComponent.CausesValidation = false;
        // The translated text is used as a format string, with the template name in place of {0}.
        newPreviewComponent.ToolTip = string.Format(TH.Translate(this, "Text_ClickHereToSelect"), templateName);
        newPreviewComponent.Style.Add(HtmlTextWriterStyle.Cursor, "hand");
        e.UpdatePanel.ContentTemplateContainer.Controls.Add(newPreviewComponent);
    }

    protected void btnTemplateThumb_Click(object sender, EventArgs e)
    {
        // Any button works as sender if its CommandArgument holds the template name; a sender that
        // is not an IButtonControl makes the cast throw.
        System.Web.UI.WebControls.IButtonControl component = (System.Web.UI.WebControls.IButtonControl)sender;
        string templateFullName = component.CommandArgument;
        var selectedSiteTemplateEventArgs = new SiteTemplateEventArgs(templateFullName);
        this.OnTemplateSelected(selectedSiteTemplateEventArgs);
    }

    protected void btnTemplateThumb_DataBinding(object sender, EventArgs e)
    {
        if (EnableEnlargedPreview)
        {
            System.Web.UI.WebControls.ImageButton imgButtonTemplate = (System.Web.UI.WebControls.ImageButton)sender;
            string templateName = imgButtonTemplate.CommandArgument;
            // The template name is registered as the target's value and returns as e.Value in
            // RadToolTipManager1_AjaxUpdate.
            this.RadToolTipManager1.TargetControls.Add(imgButtonTemplate.ClientID, templateName, true);
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        // Extra security to make sure tooltip content is not needlessly fetched...
        this.RadToolTipManager1.Visible = EnableEnlargedPreview;
        this.RadToolTipManager1.Enabled = EnableEnlargedPreview;

		// show the templates reset button depending whether a filter is set
        this.btnReset.Visible = this.txtKeyword.Text.Length > 0 || this.ddCategories.SelectedValue.Length > 0;

        //  show category filter when there's at least one category
        this.phFiltering.Visible = this.ddCategories.Items.Count > 1 && !DisableFiltering;

		base.OnPreRender(e);
	}

	protected void ddCategories_DataBound(object sender, EventArgs e)
	{
		// This check ensures the all-templates entry is inserted only once, even if DataBound
		// fires again while the earlier items are still present.
		if (ddCategories.Items.FindByValue(string.Empty) != null)
			return;

		ddCategories.Items.Insert(0, new System.Web.UI.WebControls.ListItem(string.Format("= {0} =", TH.Translate(this, "Text_AllTemplates")), string.Empty));
		if (ddCategories.SelectedIndex > 0)
			ddCategories.SelectedIndex -= 1;
	}
}
