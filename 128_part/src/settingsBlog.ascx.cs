/// <summary>
/// Lets a user view and change the site's blog settings for posts per page and post previews.
/// OnInit fills the dropdown on every request, FillControls copies the stored values into the
/// controls on first load only, and btnSave_Click writes the control values back through
/// SiteManager and shows a translated confirmation.
/// </summary>
public class Controls_Blog_settingsBlog : BaseUserControl {
    public const int MaxNumberOfPostsPerPage = 30;
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected System.Web.UI.WebControls.DropDownList ddPostsPerPage;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbShowPreviews;
    protected System.Web.UI.WebControls.LinkButton btnSave;
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        // Adds 5, 10, 15, 20, 25 and 30, six items in all.
        for (int count = 5; count <= MaxNumberOfPostsPerPage; count += 5) {
            ddPostsPerPage.Items.Add(new System.Web.UI.WebControls.ListItem(count.ToString()));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        // Filling only on first load keeps posted-back choices from being overwritten before
        // btnSave_Click reads them.
        if (!base.IsPostBack) {
            FillControls();
        }
    }
    protected void btnSave_Click(object sender, System.EventArgs e) {
        MediaLibrarianCore.Site site = base.SiteHelperObject.SiteObject;
        int postsPerPage;
        // A selection that does not parse as an integer clears the stored setting to null.
        if (int.TryParse(ddPostsPerPage.SelectedValue, out postsPerPage)) {
            site.Blog_PostsPerPage = postsPerPage;
        } else {
            site.Blog_PostsPerPage = null;
        }
        site.Blog_ShowPostPreviews = cbShowPreviews.Checked;
        MediaLibrarianCore.SiteManager.Instance.Save(site);
        InlineMessage1.Text = MediaLibrarianCore.TH.Translate("CommonStrings", "SettingsSavedSuccessfully");
    }
    protected void FillControls() {
        System.Nullable<int> postsPerPage = base.SiteHelperObject.SiteObject.Blog_PostsPerPage;
        ddPostsPerPage.SelectedValue = postsPerPage.HasValue ? postsPerPage.Value.ToString() : "";
        System.Nullable<bool> showPreviews = base.SiteHelperObject.SiteObject.Blog_ShowPostPreviews;
        // A setting with no stored value shows as unchecked.
        cbShowPreviews.Checked = showPreviews.GetValueOrDefault();
    }
}
