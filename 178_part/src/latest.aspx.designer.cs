public partial class Latest
{
    protected Controls_thumbnails ThumbnailsLatest;
}
