/*
 * Fills the one-column master page header during init: the logo link and image come from root site
 * config, and the subtitle and meta tags come from resource text.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using MediaLibrarianCore.Helpers;

public partial class _template_Root_1Column : BaseRootMasterPage
{
	protected override void OnInit(EventArgs e)
	{
		this.hlLogo.NavigateUrl = ConfigHelper.RootSite.URL;
		this.hlLogo.ImageUrl = ConfigHelper.RootSite.LogoURL;
		// If the image URL is empty or its file is missing on disk, the site name is shown as link
		// text instead.
		if ((String.IsNullOrEmpty(this.hlLogo.ImageUrl)) || (!File.Exists(this.Server.MapPath(this.hlLogo.ImageUrl))))
			this.hlLogo.Text = ConfigHelper.RootSite.Name;

		this.litSubTitle.Text = RootDataResourceHelper.GetResourceValue("AllPages.LogoSubtitle.txt");
		this.litMetaTags.Text = RootDataResourceHelper.GetResourceValue("AllPages.MetaTags.txt");
		base.OnInit(e);
	}
	protected void Page_Load(object sender, EventArgs e)
	{
		
	}
}
