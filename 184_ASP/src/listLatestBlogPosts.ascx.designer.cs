namespace ASP
{
    public partial class Controls_Blog_listLatestBlogPosts
    {
        protected System.Web.UI.WebControls.Repeater rptLatestPosts;
        private bool _openLinksInParentWindow;
    }
}
