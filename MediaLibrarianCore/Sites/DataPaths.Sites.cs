namespace DataPaths
{
    /// <summary>
    /// The HTML files of the root portal's pages, which the root setup edits: ~/RootData/RootContent/{page}${part}.htm.
    /// </summary>
    public static partial class RootContent
    {
        public const string CreateSiteLeftURL = "~/RootData/RootContent/Create$Left.htm";
        public const string CreateSiteTopURL = "~/RootData/RootContent/Create$Top.htm";
        public const string CreateSiteRightURL = "~/RootData/RootContent/Create$Right.htm";
        public const string CreateSiteBottomURL = "~/RootData/RootContent/Create$Bottom.htm";
    }
}
