namespace MediaLibrarianCore
{
    public partial class Site
    {
    }
}
