namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// The HTML of the home page's main text widget.
        /// </summary>
        public string HomePagerTextMain { get; set; }
    }
}
