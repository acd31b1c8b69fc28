namespace MasterPages
{
    public partial class RootSetupTemplateMain
    {
        /// <summary>
        /// Set by a page that shows or hides NavigateAwayControl itself, so the master page leaves
        /// its visibility as the page set it.
        /// </summary>
        public bool SuppressNavigateAwayControlVisibilityChange { get; set; }
    }
}
