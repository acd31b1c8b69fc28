namespace MediaLibrarianCore.Helpers
{
    public static partial class URLs
    {
        public static partial class Controls
        {
            public const string EditBlogPostControlURL = "~/Controls/editBlogPost.ascx";
        }
    }
}
