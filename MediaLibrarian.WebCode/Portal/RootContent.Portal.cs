namespace DataPaths
{
    /// <summary>
    /// The editable HTML parts of the root portal's pages, ~/RootData/RootContent/{page}${part}.htm
    /// (the setup wizard edits every file of a page; "Default" is the home page).
    /// </summary>
    public static partial class RootContent
    {
        public const string Folder = "~/RootData/RootContent";

        public const string DefaultLeftURL = Folder + "/Default$Left.htm";
        public const string DefaultTopURL = Folder + "/Default$Top.htm";
        public const string DefaultRightURL = Folder + "/Default$Right.htm";
        public const string DefaultBottomURL = Folder + "/Default$Bottom.htm";

        public const string LatestLeftURL = Folder + "/Latest$Left.htm";
        public const string LatestTopURL = Folder + "/Latest$Top.htm";
        public const string LatestBottomURL = Folder + "/Latest$Bottom.htm";

        public const string ContactLeftURL = Folder + "/Contact$Left.htm";
        public const string ContactContentURL = Folder + "/Contact$Content.htm";
    }
}
