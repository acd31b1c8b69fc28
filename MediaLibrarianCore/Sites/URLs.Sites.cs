namespace MediaLibrarianCore.Helpers
{
    public static partial class URLs
    {
    }
}
