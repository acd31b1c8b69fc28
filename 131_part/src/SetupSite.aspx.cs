/*
 * Site setup form: save copies the header title and home page text into the site object, and both
 * save and cancel clear the wizard flag, persist the site and close the window.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class ContentPages_SetupSite : ContentPage
{
	public override bool ApplySiteTheme
	{
		get
		{
			return false;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{

	}

	protected void btnSaveChanges_Click(object sender, EventArgs e)
	{
		SiteHelperObject.SiteObject.HeaderTitle = txtHeaderTitle.Text;
		SiteHelperObject.SiteObject.HomePagerTextMain = txtHtml1.Text;
		SiteHelperObject.SiteObject.RunSetupSiteWizard = false;

		SiteManager.Instance.Save(SiteHelperObject.SiteObject);

		WindowUserControl.CloseCurrentWindow(Page);
	}

	protected void btnCancelChanges_Click(object sender, EventArgs e)
	{
		// Cancel still clears and saves the wizard flag, so dismissing the wizard is persisted
		// without applying the form values.
		SiteHelperObject.SiteObject.RunSetupSiteWizard = false;
		SiteManager.Instance.Save(SiteHelperObject.SiteObject);
		WindowUserControl.CloseCurrentWindow(Page);
	}
}
