/*
 * Shows one classified taken from request state, or a list of classifieds when there is none, and
 * counts views per visitor. On the first request, Page_Load binds the classified, points the
 * contact window at it and calls IncreaseNumberOfViews. IncreaseNumberOfViews keeps a profile
 * dictionary of classified IDs mapped to their last counted view time. OnPreRender then sets what
 * is visible from the view control, the expired panel and the cached admin flag.
 * AuthorizationCheck redirects home when classifieds are disabled or the site is hidden.
 */
using System;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Web.UI.HtmlControls;

public class ClassifiedPage : BaseComponentPage
{
	public const int MaxNumberOfDaysClassifiedViewDoesNotCount = 1;

	protected Panel panelExpired;
	protected Controls_Classifieds_viewClassified viewClassified1;
	protected Controls_Classifieds_listClassifieds listClassifieds1;
	protected UpdatePanel upListClassifieds;
	protected Controls_UpdateProgress UpdateProgress1;
	protected Controls_StyledPanel boxInfo;
	protected HtmlGenericControl liSeeAll;
	protected HtmlGenericControl liManage;
	protected LinkButton btnContactOwner;
	protected HtmlGenericControl liContact;
	protected RadWindow wndContactOwner;

	protected ProfileCommon Profile
	{
		get
		{
			return (ProfileCommon) Context.Profile;
		}
	}

	protected ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax) Context.ApplicationInstance;
		}
	}

	/// <summary>
	/// Null until first read, so SecurityHelper is queried at most once per page instance even
	/// though OnPreRender reads the flag three times.
	/// </summary>
	private bool? _isCurrentUserAdmin;

	public bool IsCurrentUserAdmin
	{
		get
		{
			if (!_isCurrentUserAdmin.HasValue)
				_isCurrentUserAdmin = SecurityHelper.IsCurrentUserAnAdmin();
			return _isCurrentUserAdmin.Value;
		}
	}

	public override IComponentManager ComponentManager
	{
		get
		{
			return ClassifiedManager.Instance;
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		// Binding and view counting happen only on the initial request, so postbacks neither
		// rebind nor count another view.
		if (IsPostBack)
		{
			return;

		}

		Classified classifed=StateHelper.GetCurrentClassified();
		viewClassified1.Visible = classifed != null;
		liSeeAll.Visible = classifed != null;


		bindMenuControls();

		if (classifed!=null)
		{
			panelExpired.Visible = classifed.IsExpired;

			viewClassified1.DataSource = classifed;
			viewClassified1.DataBind();
			wndContactOwner.NavigateUrl = String.Format("~/ContentPages/ContactOwner.aspx?sn={0}&classifiedid={1}", SiteHelperObject.SiteName, classifed.ClassifiedID);


			IncreaseNumberOfViews(classifed);
		}
	}

	private void bindMenuControls()
	{
		liSeeAll.DataBind();
		liManage.DataBind();
	}

	protected string GetSeeAllLink()
	{
		return URLs.RootClassifiedsURL;
	}

	protected override void OnPreRender(EventArgs e)
	{
		base.OnPreRender(e);

		// The list is shown only when no classified is being viewed.
		upListClassifieds.Visible = !viewClassified1.Visible;

		liContact.Visible = !IsCurrentUserAdmin;
		liManage.Visible = IsCurrentUserAdmin;

		// An expired classified hides both the list and the detail, leaving the expired panel;
		// this runs before boxInfo so the detail's final visibility is used there.
		if (panelExpired.Visible)
		{
			listClassifieds1.Visible = false;
			viewClassified1.Visible = false;
		}

		boxInfo.Visible = IsCurrentUserAdmin && !viewClassified1.Visible;

	}

	protected void IncreaseNumberOfViews(Classified classified)
	{
		if (classified == null)
			return;

		var viewedClassifiedIDs = Profile.ViewedClassifiedIDs;

		KeyValuePair<Guid, DateTime>? viewedClassifiedEntry = getViewedClassifiedEntry(viewedClassifiedIDs, classified.ClassifiedID);
		if (!viewedClassifiedEntry.HasValue)
		{
			var result = ClassifiedManager.Instance.IncreaseViewNumber(classified);
			Profile.ViewedClassifiedIDs.Add(classified.ClassifiedID, DateTime.Now);

		}
		else
		{
			// Example: a view counted 25 hours ago is older than one day, so the count rises and
			// the time resets; one counted 23 hours ago changes nothing.
			bool isLongTimeAgo = DateTime.Now - viewedClassifiedEntry.Value.Value > TimeSpan.FromDays(1);
			if (isLongTimeAgo)
			{
				var result = ClassifiedManager.Instance.IncreaseViewNumber(classified);
				Profile.ViewedClassifiedIDs[classified.ClassifiedID] = DateTime.Now;

			}
		}

	}

	private KeyValuePair<Guid, DateTime>? getViewedClassifiedEntry(ViewedClassifiedIDsDictionary viewedClassifiedIDs, Guid classifiedID)
	{
		// An empty ID is rejected with ArgumentNullException rather than being looked up.
		if (classifiedID.Equals(Guid.Empty))
			throw new ArgumentNullException("classifiedID");

		if (viewedClassifiedIDs == null || viewedClassifiedIDs.Count == 0)
			return null;

		// A linear scan that returns the first pair whose key matches, or null after the loop.
		foreach (var pair in viewedClassifiedIDs)
		{
			if (pair.Key.Equals(classifiedID))
				return pair;
		}

		return null;
	}



	protected override void AuthorizationCheck()
	{
		var isHidden = SiteHelperObject.SiteObject.IsHidden.GetValueOrDefault(false);
		if (!ConfigHelper.Classifieds.Enable || isHidden)
		{
			Response.Redirect(SiteHelperObject.HomeURL);
		}
	}

	protected override bool IsCurrentRequestAuthorized()
	{
		return true; //everybody is allowe to view content pages
	}
}
