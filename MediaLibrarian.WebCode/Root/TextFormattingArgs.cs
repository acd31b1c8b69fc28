namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Event arguments carrying a text to be formatted, with a possibility to suppress the default formatting.
    /// </summary>
    public class TextFormattingArgs : ObjectFormattingArgs<string>
    {
        public TextFormattingArgs(string textToFormat)
            : base(textToFormat)
        {
        }
    }
}
