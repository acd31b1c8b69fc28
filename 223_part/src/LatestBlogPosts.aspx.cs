/*
 * On first load, parses the "number" query value, passes it with the site name to RetrieveLatest,
 * and binds the result to the list; postbacks and non-integer values skip binding.
 */
using MediaLibrarian.WebCode;
using ASP;
public partial class ContentPages_LatestBlogPosts : ContentPage
{
protected Controls_Blog_listLatestBlogPosts ListLatestBlogPosts1;

protected void Page_Load(object sender, System.EventArgs e)
{
    {
        if (IsPostBack)
        {
            return;
        }

        int number = 0;
        if (!int.TryParse(Request.QueryString["number"], out number))
        {
            return;
        }
        ListLatestBlogPosts1.DataSource = MediaLibrarianCore.BlogPostManager.Instance.RetrieveLatest(SiteHelperObject.SiteName, number, null);
        ListLatestBlogPosts1.DataBind();
    }
}
}
