/*
 * Renders the site's top tab menu and lets each tab be renamed or hidden per site while the page
 * is in Web Parts edit mode or is the site-editing admin page. Each tab is a HyperLink inside an
 * li of ulTabs, holding a MenuLabel, a CheckBox and a TextBox, which CheckHyperlink unpacks on
 * every pass. At PreRender, CustomizeHyperlinks reads each tab's cached CustomPage record, applies
 * its title and hidden flag, and in customize mode shows the edit controls and disables the links.
 * When the manager leaves edit mode, SaveCustomPageTitles stores the edited values and evicts
 * their cache entries so later reads see them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Resources;

namespace UserControls
{
    public class TopMenu : BaseUserControl
    {
        protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
        protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

        protected HyperLink hlHome;
        protected HyperLink hlMedia;
        protected HyperLink hlFunFacts;
        protected HyperLink hlBlog;
        protected HyperLink hlForm;
        protected HyperLink hlAnnouncements;
        protected HyperLink hlClassifieds;
        protected HyperLink hlAdmin;
        protected HtmlGenericControl ulTabs;

        public String CssClass { get; set; }

        public Boolean DoRenderExtraTags { get; set; }

        private WebPartManager _webPartManager;
        /// <summary>
        /// Fetched lazily; it is null when the page has no WebPartManager, so every caller checks
        /// for null first.
        /// </summary>
        protected WebPartManager WebPartManagerObject
        {
            get
            {
                if (_webPartManager == null)
                {
                    _webPartManager = WebPartManager.GetCurrentWebPartManager(Page);
                }
                return _webPartManager;
            }
        }

        public bool IsCustomRequestEditSiteBeforeSave
        {
            get
            {
                // The comparison ignores case but not the query string, so the admin URL with any
                // query appended does not count.
                return string.Compare(Request.RawUrl, ResolveUrl(SiteHelperObject.Admin_EditSite), true) == 0;
            }
        }

        public bool IsInCustomizeMode
        {
            get
            {
                return IsCustomRequestEditSiteBeforeSave
                    || (WebPartManagerObject != null && WebPartManagerObject.DisplayMode == WebPartManager.EditDisplayMode);
            }
        }

        private Collection<HyperLink> _hyperlinks;
        /// <summary>
        /// Built once per control instance from direct li children of ulTabs and their direct
        /// HyperLink children only; a link nested any deeper is never collected.
        /// </summary>
        protected Collection<HyperLink> Hyperlinks
        {
            get
            {
                if (_hyperlinks == null)
                {
                    _hyperlinks = new Collection<HyperLink>();

                    foreach (Control control in ulTabs.Controls)
                    {
                        if (control is HtmlGenericControl
                                && ((HtmlGenericControl)control).TagName == "li")
                        {
                            foreach (Control control2 in control.Controls)
                            {
                                if (control2 is HyperLink)
                                {
                                    _hyperlinks.Add((HyperLink)control2);
                                }
                            }
                        }
                    }
                }
                return _hyperlinks;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Binding here evaluates any data-binding expressions in the markup before Load and
            // PreRender read or change the tab controls.
            DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (WebPartManagerObject != null)
            {
                // The handler is attached on every request because event subscriptions do not
                // survive postbacks.
                WebPartManagerObject.DisplayModeChanged += 
                    WebPartManagerObject_DisplayModeChanged;
            }

            // When another part of the request has stored true under this key, every tab's cache
            // entry is evicted before PreRender reads the records.
            if (Context.Items.Contains("CustomPage_ResetCache") && (Boolean)Context.Items["CustomPage_ResetCache"] == true)
            {
                RemoveAllCacheKeys();
            }            
        }

        

        void WebPartManagerObject_DisplayModeChanged(object sender, WebPartDisplayModeEventArgs e)
        {
            // Saving happens only on the way out of edit mode, when the posted text boxes and
            // check boxes still hold the user's edits.
            if (e.OldDisplayMode == WebPartManager.EditDisplayMode)
            {
                SaveCustomPageTitles();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var isAdmin = SecurityHelper.IsCurrentUserAnAdmin();
            // A null IsHidden counts as a visible site.
            var isHidden = SiteHelperObject.SiteObject.IsHidden.GetValueOrDefault();
            // hyperlinks
            hlAdmin.Visible = isAdmin;
            // Announcements and Classifieds need the feature enabled, an admin user and a visible
            // site all at once.
            hlAnnouncements.Visible = (ConfigHelper.Announcements.Enabled && isAdmin && !isHidden);
            hlClassifieds.Visible = (ConfigHelper.Classifieds.Enable && isAdmin && !isHidden);
           
            // Runs after the visibility rules so a stored Hide flag can still hide a tab's whole
            // li.
            CustomizeHyperlinks();
        }


        protected override void Render(HtmlTextWriter writer)
        {
            // CssClass replaces the list's class, but not once customize mode has set it to
            // topMenuEditMode.
            if (!string.IsNullOrEmpty(CssClass) && ulTabs.Attributes["class"] != "topMenuEditMode")
            {
                ulTabs.Attributes.Add("class", CssClass);
            }
            base.Render(writer);
        }


        protected void CustomizeHyperlinks()
        {
            foreach (var hyperlink in Hyperlinks)
            {
                MenuLabel menuLabel;
                CheckBox checkBox;
                TextBox textBox;
                CheckHyperlink(hyperlink, out menuLabel, out checkBox, out textBox);

                // A tab's key is its URL, or the ToolTip that holds the URL once customize mode
                // has cleared NavigateUrl.
                var path = string.IsNullOrEmpty(hyperlink.NavigateUrl) ? hyperlink.ToolTip
                    : hyperlink.NavigateUrl;

                var customPage = GetCustomPage(path);

                // A record with an empty title keeps the markup's label text, so only non-empty
                // stored titles rename a tab.
                string customTitle = (customPage != null && !string.IsNullOrEmpty(customPage.Title))
                    ? customPage.Title : menuLabel.Text;

                menuLabel.Text = customTitle;

                // A tab without a record starts out checked, meaning shown.
                checkBox.Checked = customPage != null ? !customPage.Hide : true;

                textBox.Text = customTitle;

                menuLabel.Visible = !IsInCustomizeMode;
                checkBox.Visible = IsInCustomizeMode;
                textBox.Visible = IsInCustomizeMode;

                // hide entire tab in view mode
                if (!IsInCustomizeMode && customPage != null
                    && customPage.Hide && hyperlink.Parent != null)
                {
                    // The parent li is hidden only in view mode, so an editor can still see and
                    // re-check a hidden tab.
                    hyperlink.Parent.Visible = false;
                }
                
                // customize mode formatting
                if (IsInCustomizeMode)
                {
                    // disable links
                    if (!string.IsNullOrEmpty(hyperlink.NavigateUrl))
                        hyperlink.ToolTip = hyperlink.NavigateUrl;
                    // Moving the URL into the ToolTip keeps the record key available to
                    // SaveSingleCustomPageTitle while the link itself no longer navigates.
                    hyperlink.NavigateUrl = string.Empty;
                    if (hyperlink is RemoteWindowLink)
                    {
                        ((RemoteWindowLink)hyperlink).Attributes["onclick"] = string.Empty;
                    }

                    // Also stops Render from overwriting the class with CssClass.
                    ulTabs.Attributes["class"] = "topMenuEditMode";

                    styleHyperlink(hyperlink);
                    styleCheckBox(checkBox);
                    styleTextBox(textBox);
                }
            }
        }

        private void styleCheckBox(CheckBox checkBox)
        {
            if (checkBox == null)
                throw new ArgumentNullException("checkbox");

            
            checkBox.Style[HtmlTextWriterStyle.Margin] = "0";
            checkBox.Style[HtmlTextWriterStyle.Padding] = "0";
            checkBox.Style[HtmlTextWriterStyle.FontSize] = "8pt";
            checkBox.Style[HtmlTextWriterStyle.Display] = "inline";
        }

        private void styleHyperlink(HyperLink hyperlink)
        {
            if (hyperlink == null)
                throw new ArgumentNullException("hyperlink");

            hyperlink.Style[HtmlTextWriterStyle.Padding] = "0";
            hyperlink.Style[HtmlTextWriterStyle.Margin] = "2px";
        }

        /// <summary>
        /// Sizes the title box to fit inline in a tab.
        /// </summary>
        private void styleTextBox(TextBox textBox)
        {
            if (textBox == null)
                throw new ArgumentNullException("textBox");

            textBox.Width = 80;
            textBox.Style[HtmlTextWriterStyle.FontSize] = "12pt";
            textBox.Style[HtmlTextWriterStyle.FontFamily] = "Tahoma";
            textBox.Style[HtmlTextWriterStyle.Margin] = "0";
            textBox.Style[HtmlTextWriterStyle.Padding] = "2px 0";
            textBox.BorderWidth = 1;
            textBox.BorderStyle = BorderStyle.Dotted;
            textBox.BorderColor = Color.DarkBlue;
        }

        /// <summary>
        /// Requires exactly three children in the order MenuLabel, CheckBox, TextBox and throws
        /// otherwise, so any markup change to a tab must keep that layout.
        /// </summary>
        protected void CheckHyperlink(HyperLink hyperlink, out MenuLabel menuLabel,
            out CheckBox checkBox, out TextBox textBox)
        {
            if (hyperlink == null)
                throw new ArgumentNullException("Invalid hyperlink. Can not be null.");

            if (hyperlink.Controls.Count != 3)
                throw new System.InvalidOperationException("Hyperlink is expected to have 3 child controls : literal, checkbox and textbox");

            menuLabel = hyperlink.Controls[0] as MenuLabel;
            if (menuLabel == null)
                throw new ArgumentException("First control of hyperlink needs to be a MenuLabel.");

            checkBox = hyperlink.Controls[1] as CheckBox;
            if (checkBox == null) 
                throw new ArgumentException("Second control of hyperlink needs to be CheckBox.");

            textBox = hyperlink.Controls[2] as TextBox;
            if (textBox == null)
                throw new ArgumentException("Third control of hyperlink needs to be TextBox.");
        }

        protected CustomPage GetCustomPage(string path)
        {
            // Keyed by path and site name; RemoveCacheKey evicts the same key.
            return CustomPageManager.Instance.RetrieveCached(path, SiteHelperObject.SiteName);
        }

        public void SaveCustomPageTitles()
        {
            foreach (HyperLink hyperlink in Hyperlinks)
            {
                // Saves tab by tab with no rollback; an exception stops it and leaves earlier tabs
                // already saved.
                SaveSingleCustomPageTitle(hyperlink);
            }
        }

        protected void SaveSingleCustomPageTitle(HyperLink hyperlink)
        {
            MenuLabel menuLabel;
            CheckBox checkBox;
            TextBox textBox;
            CheckHyperlink(hyperlink, out menuLabel, out checkBox, out textBox);

            var path = string.IsNullOrEmpty(hyperlink.NavigateUrl) ? hyperlink.ToolTip
                    : hyperlink.NavigateUrl;

            // Uses the uncached lookup so the update works on the stored record rather than a
            // cached copy.
            var customPage = CustomPageManager.Instance.Retrieve(path, SiteHelperObject.SiteName);

            bool isHidden = (checkBox.Checked == false);
            string newTitle = textBox.Text;
            // Whatever the user typed is converted to plain text before it becomes the stored
            // title.
            newTitle = TextHelper.Html2Text(newTitle);

            // An existing record is always rewritten, even when nothing changed.
            if (customPage != null)
            {
                customPage.Title = newTitle;
                customPage.Hide = isHidden;
                CustomPageManager.Instance.Save(customPage);
                // Evicting after the save makes the next RetrieveCached miss the old cached title
                // and flag.
                RemoveCacheKey(path);
            }
            else
            {
                // With no record, one is created only when something differs from the default:
                // label "Blog", box "Blog" and checked saves nothing; box "News" or unchecked
                // saves a new record.
                bool wasTitleChanged = newTitle != menuLabel.Text;
                bool doSaveRecord = wasTitleChanged || isHidden;
                if (!doSaveRecord)
                    return;

                var customPage2 = new CustomPage(true);
                customPage2.Path = path;
                customPage2.SiteName = SiteHelperObject.SiteName;
                customPage2.Title = newTitle;
                customPage2.Hide = isHidden;
                CustomPageManager.Instance.Save(customPage2);
                RemoveCacheKey(path);
            }
        }

        protected void RemoveCacheKey(string path)
        {
            var cacheKey = CustomPageManager.Instance.GetCacheKey(path,
                SiteHelperObject.SiteName);
            // Removal is skipped when the key is not cached.
            if (Cache[cacheKey] != null)
                Cache.Remove(cacheKey);
        }

        /// <summary>
        /// Evicts the same per-tab keys that CustomizeHyperlinks reads, using the same
        /// URL-or-ToolTip path rule.
        /// </summary>
        protected void RemoveAllCacheKeys()
        {
            foreach (HyperLink hyperlink in Hyperlinks)
            {
                var path = string.IsNullOrEmpty(hyperlink.NavigateUrl) ? hyperlink.ToolTip
                : hyperlink.NavigateUrl;
                RemoveCacheKey(path);
            }
        }

        protected string GetTooltipForComponent(string componentName)
        {
            if (string.IsNullOrEmpty(componentName))
                return string.Empty;

            // For "Media" this yields the ClickHereToView resource text, a space, then "Media"; an
            // empty name yields no tooltip.
            return Resources.CommonStrings.ClickHereToView + " " + componentName;
        }

        /// <summary>
        /// Returns "selectedSiteTab" when the current path, without its query string, contains the
        /// tab's URL after both are normalized and lower-cased. Example with site "s": link "~/"
        /// resolves to "/s/", becomes "/s/default.aspx"; request "/s/?x=1" becomes "/s/" then
        /// "/s/default.aspx", which contains it, so the tab is selected.
        /// </summary>
        protected string GetClassName(string linkUrl)
        {
            if (string.IsNullOrEmpty(linkUrl))
                return string.Empty;

            linkUrl = this.ResolveUrl(linkUrl);
            linkUrl = normalizeURL(linkUrl);
            linkUrl = linkUrl.ToLowerInvariant();

            string currentUrl = URLs.RemoveQueryString(this.Request.RawUrl);
            currentUrl = normalizeURL(currentUrl);
            currentUrl = currentUrl.ToLowerInvariant();

            // always highlight the media tab when in category view
            currentUrl = currentUrl.Replace("media.aspx", "category.aspx");

            // This is a substring test, so a short link URL can match many pages.
            if (!currentUrl.Contains(linkUrl))
                return string.Empty;

            return "selectedSiteTab";
        }

        private string normalizeURL(string url)
        {
            if (string.IsNullOrEmpty(url))
                return url;

            // Maps a site's root URL onto its default page; the check runs before lower-casing, so
            // it matches the site name's case exactly.
            if (url.EndsWith(this.SiteHelperObject.SiteName + "/"))
                return url + "default.aspx";

            return url;
        }
    }
}
