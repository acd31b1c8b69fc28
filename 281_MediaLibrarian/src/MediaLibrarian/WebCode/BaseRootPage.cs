using System;
using System.IO;
using System.Web;
using MediaLibrarian.WebCode.HelperClasses;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Represents a base class for any aspx renderable page directly on website,
	/// doesn't matter if it's for administration or content management
	/// </summary>
	/// <remarks>
	/// BaseRootPage handles theme resolution applied for main site on any of its sub-sites, handles how to apply master page file.
	/// It handles how to automatically reference help css style on any of its aspx pages
	/// It handles how to alter page title
	/// </remarks>
	public abstract class BaseRootPage:System.Web.UI.Page
	{
		private bool _includeHelpCss;

		/// <summary>
		/// Indicates if aspx page should use help css sheet. Useful for help files that are generated from aspx instead of html.
		/// </summary>
		public bool IncludeHelpCss
		{
			get { return _includeHelpCss; }
			set { _includeHelpCss = value; }
		}

		private bool _hideBreadcrumbNavigation;

		/// <summary>
		/// Specifies if breadcrumb navigation should be hidden for the page
		/// </summary>
		public bool HideBreadcrumbNavigation 
		{ 
			get { return _hideBreadcrumbNavigation; }
			set { _hideBreadcrumbNavigation = value; }
		}

		private string _runtimeMasterPageFile;

		/// <summary>
		/// Represents a runtime MasterPageFile that will be used for the page. Used to modified masterpagefile programmatically.
		/// </summary>
		public string RuntimeMasterPageFile
		{
			get { return _runtimeMasterPageFile; }
			set { _runtimeMasterPageFile = value; }
		}
	
		private string _rootTemplateUsed;

		public string RootTemplateUsed
		{
			get { return _rootTemplateUsed; }
		}

		private bool _includeCommonJavaScript;

		/// <summary>
		/// Indicates if common java script includes should be registered for the page
		/// </summary>
		public bool IncludeCommonJavaScript
		{
			get { return _includeCommonJavaScript; }
			set { _includeCommonJavaScript = value; }
		}

		private bool _ie8Mode;

		/// <summary>
		/// Indicates if the page should be rendered in Internet Explorer 8 mode
		/// </summary>
		public bool IE8Mode
		{
			get { return _ie8Mode; }
			set { _ie8Mode = value; }
		}

		/// <summary>
		/// In restricted mode the method returns before base.OnPreInit, so no master page is
		/// resolved and base PreInit handling is skipped.
		/// </summary>
		protected override void OnPreInit(EventArgs e)
		{
			if (WebConfigurationHelper.IsLibrarianRestrictedMode())
				return;

			// Pages that leave RuntimeMasterPageFile null keep the master page declared in their
			// markup.
			if (RuntimeMasterPageFile != null)
			{
				if (ConfigHelper.RootSite.UseCustomTemplate)
				{
					//customized root template handling
					string customMasterPageFile;
					if (TemplateHelper.DoesCustomizedRootTemplateFileExist(RuntimeMasterPageFile, out customMasterPageFile))
					{
						// An empty name marks that a custom root template, not a named one, was
						// applied.
						_rootTemplateUsed = string.Empty;
						MasterPageFile = customMasterPageFile;
						// Returning here skips base.OnPreInit for custom templates.
						return;
					}
					else
					{
						// A missing custom master file is treated as a configuration error rather
						// than falling back.
						throw new IOException(string.Format("Custom root template is enabled, but its master page file was not found. {0}",
						                                    "File: " + RuntimeMasterPageFile));
					}
				}
				else
				{
					//default root template handling
					//get template definition for the site
					string rootTemplateName = ConfigHelper.RootSite.Template;
					// With no template configured, the first available root template is used.
					if (string.IsNullOrEmpty(rootTemplateName))
						rootTemplateName = TemplateHelper.GetFirstRootTemplateName();

					//get runtime master page file
					string masterPageFile = TemplateHelper.ResolveRuntimeMasterPageFileForRootTemplate(RuntimeMasterPageFile, rootTemplateName);

					//check if file exists
					if (!File.Exists(Server.MapPath(masterPageFile)))
					{
						rootTemplateName = TemplateHelper.GetFirstRootTemplateName();
						masterPageFile = TemplateHelper.ResolveRuntimeMasterPageFileForRootTemplate(RuntimeMasterPageFile, rootTemplateName);
					}

					_rootTemplateUsed = rootTemplateName;
					MasterPageFile = masterPageFile;
				}
			}

			base.OnPreInit(e);
		}

		public BaseRootPage()
		{
		}

		/// <summary>
		/// Retrieves title part that will be appended to default page title.
		/// </summary>
		/// <remarks>
		/// Checks first title part defined directly for the page (inherited from System.Web.UI.Page) and then sitemap definition for the page if there is any.
		/// </remarks>
		/// <returns></returns>
		protected virtual string GetPageTitlePart()
		{
			// A title set in markup or code wins over the sitemap title.
			if (!string.IsNullOrEmpty(this.Title))
				return this.Title;

			if (SiteMap.CurrentNode == null)
				return string.Empty;

			return SiteMap.CurrentNode.Title;
		}

		/// <summary>
		/// Performs pages initiation only if license is authorized.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Runs after base initialisation; an unlicensed request is redirected before load.
			LicenseCheck();
		}

		/// <summary>
		/// Generates appropriate page title
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Only the first load builds the title; postbacks keep it from view state, avoiding a
			// repeated prefix.
			if (!this.IsPostBack)
			{
				string pageTitlePart = GetPageTitlePart();

				//TitleChanged is not here because we want to change the title every time the page is viewed. The block changes the title only for the first load
				this.Title = string.Format("{0} {1}", SiteHelper.RootSiteName,
				                           string.IsNullOrEmpty(pageTitlePart) ? "" : "- " + pageTitlePart);
			}
		}

		protected virtual void LicenseCheck()
		{
			//don't check for license expiration if exe file for LicenseExpired page is executed
			if (string.Compare(VirtualPathUtility.GetFileName(this.Request.Path), "LicenseExpired.aspx", true) == 0)
				return;

			if (!LicenseManager.Instance.AuthorizeLicense())
			{
				// Response.Redirect ends the request by default, so the page does not run further.
				Response.Redirect(LocalizationHelper.GetLocalizedFilePath(URLs.RootLicenseExpiredURL));
			}
		}
	}
}
