namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// Whether the site's fun facts are shown without their dates; null shows them.
        /// </summary>
        public bool? FunFact_HideDates { get; set; }
    }
}
