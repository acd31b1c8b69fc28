public partial class Controls_Blog_listBlogPosts
{
    protected System.Web.UI.WebControls.Repeater rptBlogPosts;
    protected Controls_emptyContent EmptyContent1;
}
