namespace MediaLibrarianCore
{
    public partial class SubscriptionLevel
    {
        /// <summary>
        /// Whether the level's sites have a blog.
        /// </summary>
        public bool IncludeBlog { get; set; }
    }
}
