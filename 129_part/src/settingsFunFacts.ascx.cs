/*
 * Lets an admin choose whether fun facts show dates. First load selects option 1 when the site
 * hides dates, else option 0. Saving writes the choice to the site object, persists it through
 * SiteManager, shows a translated confirmation and then raises SettingsSaved.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public class Controls_FunFacts_settingsFunFacts : BaseUserControl
{
	public const int MaxNumberOfPostsPerPage = 30;

	protected UserControls.Controls_InlineMessage InlineMessage1;
	protected RadioButtonList rblDisplayDates;
	protected LinkButton btnSave;

	protected ProfileCommon Profile => (ProfileCommon)Context.Profile;
	protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

	public event EventHandler SettingsSaved;
	protected virtual void OnSettingsSaved(EventArgs e)
	{
		if (SettingsSaved != null)
		{
			SettingsSaved(this, e);
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		// Filling only on the first request keeps the posted choice from being overwritten before
		// btnSave_Click reads it.
		if (!IsPostBack)
		{
			this.FillControls();
		}
	}

	protected void btnSave_Click(object sender, EventArgs e)
	{
		var site = SiteHelperObject.SiteObject;
		// Index 0 means show dates; any other index hides them, so selecting 1 stores true.
		site.FunFact_HideDates = rblDisplayDates.SelectedIndex != 0;
		SiteManager.Instance.Save(site);
		InlineMessage1.Text = TH.Translate("CommonStrings", "SettingsSavedSuccessfully");
		OnSettingsSaved(EventArgs.Empty);
	}

	protected void FillControls()
	{
		rblDisplayDates.SelectedIndex = SiteHelperObject.SiteObject.FunFact_HideDates == true ? 1 : 0;
	}
}
