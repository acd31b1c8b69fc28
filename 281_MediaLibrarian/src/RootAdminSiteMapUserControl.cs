using System;

using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;


using System.Windows.Forms;


/// <summary>
/// Abstract UserControl created to perform generic operations
/// for related to the display out of the root admin sitemap
/// </summary>
public abstract class RootAdminSiteMapUserControl : System.Web.UI.UserControl
{
	#region Protected Methods

	/// <summary>
	/// Adds an OnClick event
	/// </summary>
	protected void HyperLink_DataBinding(object sender, EventArgs e)
	{
		// Meant for a Repeater template: sender must be a HyperLink inside a RepeaterItem whose
		// data item is a SiteMapNode.
		HyperLink hl = sender as HyperLink;
		RepeaterItem repeaterItem = hl.NamingContainer as RepeaterItem;
		SiteMapNode node = repeaterItem.DataItem as SiteMapNode;

		string str = getOnClickMethod(node);
		if (!string.IsNullOrEmpty(str))
			hl.Attributes.Add("onclick", str);

	}

	#endregion Protected Methods

	#region Private Methods

	/// <summary>
	/// Creates an OnClick event based on the URL the linkButton is pointing to
	/// </summary>
	/// <param name="siteMapNode">sitemap node of the current UserControl</param>
	/// <returns>onClick method</returns>
	private string getOnClickMethod(SiteMapNode siteMapNode)
	{
		// security
		if (siteMapNode == null || string.IsNullOrEmpty(siteMapNode.Url)) return string.Empty;

		//home
		if (siteMapNode.Url.ToLower().StartsWith(this.ResolveUrl("~/Admin/HostRoot.aspx").ToLower()))
		{
			// Only links whose URL starts with the host root page, compared case-insensitively,
			// get a client handler, and its URL gains AllSites=Y. Any other node gets no onclick
			// attribute.
			return string.Format(
				"javascript:return OnBreadcrumbClick(this,'{0}')",
				MediaLibrarianCore.Helpers.URLs.AddQueryParameter(siteMapNode.Url, "AllSites", "Y", false));
		}

		//default
		return string.Empty;
	}

	/// <summary>
	/// Gets a className for the especified sitemap item
	/// </summary>
	/// <param name="siteMapNode">sitemap node of the current UserControl</param>
	/// <returns>corresponding className</returns>
	protected virtual string GetClassName(SiteMapNode siteMapNode)
	{
		// A null node yields an empty class name instead of an exception.
		if (siteMapNode == null) return string.Empty;

		return siteMapNode["className"];
	}

	#endregion Private Methods
}
