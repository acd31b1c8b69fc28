using System;
using MediaLibrarian.WebCode.HelperClasses;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Represents aspx page, which shows content management or any aspx page that needs to include site theme.
	/// </summary>
	public abstract class ContentPage:System.Web.UI.Page
	{

		/// <summary>
		/// Determines if the aspx page should apply theme defined for the site on any aspx page, which doesn't use any other parent page.
		/// <remarks>
		/// The property is true by default. Returns SiteHelper.SiteObject.TemplateName, if the template is not defined, than TemplateHelper.DefaultTemplateName.
		/// </remarks>
		/// </summary>
		public virtual bool ApplySiteTheme
		{
			// Pages that manage their own styling override this to return false.
			get { return true; }
		}

		private bool _includeHelpCss;

		/// <summary>
		/// Indicates if aspx page should use help css sheet. Useful for help files that are generated from aspx instead of html
		/// </summary>
		public bool IncludeHelpCss
		{
			get { return _includeHelpCss; }
			set { _includeHelpCss = value; }
		}

		private SiteHelper _siteHelper;

		/// <summary>
		/// Gets SiteHelper associated with the aspx page.
		/// </summary>
		protected SiteHelper SiteHelperObject
		{
			get
			{
				if (_siteHelper == null) 
					_siteHelper = new SiteHelper();

				return _siteHelper;
			}
		}
		
		/// <summary>
		/// The theme must be set in PreInit; ASP.NET rejects a Theme change after this stage.
		/// </summary>
		protected override void OnPreInit(EventArgs e)
		{
			if (ApplySiteTheme)
			{
				string themeName = SiteHelperObject.SiteObject.TemplateName;
				// A site with no template name falls back to the default template.
				if (string.IsNullOrEmpty(themeName))
					themeName = TemplateHelper.DefaultTemplateName;
				// The theme folder is the template name plus a "default" subfolder.
				this.Theme = themeName + "\\default";
			}

			base.OnPreInit(e);
		}

	}
}
