namespace MediaLibrarianCore.Helpers
{
    public static partial class URLs
    {
        public const string RootTOSURL = "~/Root/TOS.aspx";
    }
}
