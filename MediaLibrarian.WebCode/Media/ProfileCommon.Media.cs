using MediaLibrarian.WebCode;
using MediaLibrarian.WebCode._Media.Components;

public partial class ProfileCommon
{
    /// <summary>
    /// When the member or visitor last viewed each media.
    /// </summary>
    public ViewedMediaIDsDictionary ViewedMediaIDs
    {
        get { return GetStoredValue<ViewedMediaIDsDictionary>("ViewedMediaIDs"); }
        set { SetStoredValue("ViewedMediaIDs", value); }
    }

    /// <summary>
    /// The ratings the member or visitor gave.
    /// </summary>
    public MediaRatingIDsCollection MediaRatingIDs
    {
        get { return GetStoredValue<MediaRatingIDsCollection>("MediaRatingIDs"); }
        set { SetStoredValue("MediaRatingIDs", value); }
    }
}
