using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using PrinoRen;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode.HelperClasses;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Base class for all classes that represent MediaLibrarian master pages.
	/// </summary>
	/// <remarks>
	/// Every master that inherits from BaseMasterPage has to have a header info view control with ID HeaderInfoView1.
	/// 
	/// TitleChanged was made for possible problems when DynamicTitleBehavior is not working properly (Internet Explorer 6)
	/// </remarks>
	public abstract class BaseMasterPage : MasterPage
	{
		/// <summary>
		/// Controls ID for litHeaderTitle
		/// </summary>
		public const string HeaderTitleControlID = "litHeaderTitle";

		/// <summary>
		/// Controls ID for litHeaderSubTitle
		/// </summary>
		public const string HeaderSubtitleControlID = "litHeaderSubTitle";

		/// <summary>
		/// Controls ID of HeaderInfoViewControl
		/// </summary>
		public const string HeaderInfoViewControlID = "HeaderInfoView1";

		/// <summary>
		/// Controls ID of the TopMenuControl
		/// </summary>
		public const string TopMenuControlID = "TopMenu1";

		private SiteHelper _siteHelper;

		protected SiteHelper SiteHelperObject
		{
			get
			{
				// Shares the page's SiteHelper when the page is a BasePage, so both use one site
				// object.
				if (_siteHelper == null) 
					if (Page is BasePage)
						_siteHelper=	((BasePage)Page).SiteHelperObject;
					else 
						_siteHelper = new SiteHelper();

				return _siteHelper;
			}
		}

		public bool TitleChanged
		{
			get
			{
				// The flag lives in Context.Items, so it is shared by every master in a nested
				// chain for one request.
				object o = Context.Items[SiteHelper.ContextTitleChanged];

				if (o != null)
					return (bool)o;
				else
					return false;
			}
			set { this.Context.Items[SiteHelper.ContextTitleChanged] = value; }
		}

		/// <summary>
		/// Control with ID defined by HeaderTitleControlID in this case it is literal litHeaderTitle
		/// </summary>
		public Literal HeaderTitleControl
		{
			get { return ControlsHelper.GetControl<Literal>(this, HeaderTitleControlID, true); }
		}

		public Literal HeaderSubtitleControl
		{
			get { return ControlsHelper.GetControl<Literal>(this, HeaderSubtitleControlID, true); }
		}

		/// <summary>
		/// Generates content for header controls (title, subtitle, info view)
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// In restricted mode the header is not filled; the master's own Load still runs.
			base.OnLoad(e);
			if (WebConfigurationHelper.IsLibrarianRestrictedMode())
				return;

			if (!IsPostBack)
			{
				// generate title, subtitle
				MediaLibrarianCore.Site site = SiteHelperObject.SiteObject;
				HeaderTitleControl.Text = site.HeaderTitle;
				HeaderSubtitleControl.Text = site.HeaderSubTitle;
				
				//generate info view header
				HeaderInfoViewControl.HeaderText = site.HeaderShortInfo;
				HeaderInfoViewControl.HeaderImage = site.HeaderImage;
				HeaderInfoViewControl.HeaderImageType = site.HeaderImageType;
				HeaderInfoViewControl.HeaderIsImage = site.HeaderIsImage;
				HeaderInfoViewControl.DataBind();

				// With nested masters, only the first one to load prefixes the site name, so the
				// name is never added twice.
				if (!TitleChanged)
				{
					Page.Header.Title = string.Format("{0} | {1}", SiteHelperObject.SiteName, Page.Header.Title);
					TitleChanged = true; 
				}
			}			
		}

		/// <summary>
		/// Control with ID defined by HeaderInfoViewControlID in this case it is HeaderInfoView1
		/// </summary>
		public HeaderInfoViewControl HeaderInfoViewControl
		{
			get { return ControlsHelper.GetControl<HeaderInfoViewControl>(this, HeaderInfoViewControlID, true); }
		}

		/// <summary>
		/// Runs while the markup is parsed, so controls added here sit in the tree before the page
		/// lifecycle events.
		/// </summary>
		protected override void AddParsedSubObject(object obj)
		{
			if (WebConfigurationHelper.IsLibrarianRestrictedMode())
			{
				base.AddParsedSubObject(obj);
				return;
			}

			if (obj is HtmlForm)
			{
				HtmlForm form = (HtmlForm)obj;
				
				if (Page is BasePage && ((BasePage)Page).IncludeScriptManager)
				{
					Telerik.Web.UI.RadScriptManager scriptManager =
						new Telerik.Web.UI.RadScriptManager();
					scriptManager.EnableScriptCombine=!((BasePage)Page).DisableScriptCombine;

					// The script manager must come first in the form, ahead of any control that
					// needs it.
					form.Controls.AddAt(0, scriptManager);
				}

				if (Page is BasePage && ((BasePage)Page).IncludeCommonJavaScript)
				{
					ClientScriptHelper.RegisterCommonScriptInclude(Page);
					ClientScriptHelper.RegisterJQueryInclude(Page);
				}

				// A banner inserted at index 0 after the script manager pushes the manager to the
				// second position in the form.
				if (SiteHelperObject.SiteObject.IsDemo.GetValueOrDefault(false))
					form.Controls.AddAt(0, LoadControl(MediaLibrarianCore.Helpers.URLs.Controls.DemoSiteBannerControlURL));
				else 
					if (ConfigHelper.Subscriptions.Enable&& 
						SecurityHelper.IsCurrentUserAnAdmin() && 
						SiteHelperObject.SiteObject.IsOnSubscriptionTrailPeriod())
						//display subscription banner only for administrators
						form.Controls.AddAt(0, LoadControl(MediaLibrarianCore.Helpers.URLs.Controls.SubscriptionExpiresBannerControlURL));
			}

			if (obj is CustomForm && Page is BasePage)
			{
				((CustomForm)obj).DoNotRenderFormTag = ((BasePage)Page).DoNotRenderFormTag;
			}

			if (obj is HtmlHead)
			{
				HtmlHead head = (HtmlHead)obj;

				//Include meta tags defined for the site for SEO if these are allowed for public sites
				if (ConfigHelper.SEO.AllowForPublicSites)
					head.Controls.Add(new LiteralControl(SiteHelperObject.SiteObject.SeoMetaTags));

				// Each meta is inserted at index 0, so when both flags are set the IE=8 tag ends
				// up ahead of the EmulateIE7 one.
				if (Page is BasePage && ((BasePage)Page).EmulateIE7)
				{
					HtmlMeta meta = new HtmlMeta();
					meta.HttpEquiv = "x-ua-compatible";
					meta.Content = "IE=EmulateIE7";
					head.Controls.AddAt(0, meta);
				}

				if (Page is BasePage && ((BasePage)Page).IE8Mode)
				{
					HtmlMeta meta = new HtmlMeta();
					meta.HttpEquiv = "X-UA-Compatible";
					meta.Content = "IE=8";
					head.Controls.AddAt(0, meta);
				}

				// The shared sheet is added before the root-shared sheet, so rules in the later
				// one win.
				HtmlGenericControl link = CreateStyleSheetLink(URLs.Css.SharedURL);
				head.Controls.Add(link);

				link = CreateStyleSheetLink(URLs.Css.SharedWithRootURL);
				head.Controls.Add(link);
			}

			base.AddParsedSubObject(obj);
		}

		protected HtmlGenericControl CreateStyleSheetLink(string cssFileUrl)
		{
			HtmlGenericControl link = new HtmlGenericControl("link");
			link.Attributes["rel"] = "stylesheet";
			link.Attributes["type"] = "text/css";
			// ResolveUrl turns "~/" paths into paths relative to the application root.
			link.Attributes["href"] = ResolveUrl(cssFileUrl);
			return link;
		}
	}
}
