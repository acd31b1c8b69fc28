namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Settings of the HTML editor, set as attributes of its text area.
    /// </summary>
    public static class TinyMCEStrings
    {
        /// <summary>
        /// The CSS files the editor shows its content with.
        /// </summary>
        public const string CSSFilePath = "content_css";

        /// <summary>
        /// The editor's language.
        /// </summary>
        public const string EditorLanguageFilePath = "language";
    }
}
