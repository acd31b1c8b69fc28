using MediaLibrarian.WebCode;

public partial class ProfileCommon
{
    /// <summary>
    /// The classified ads the visitor viewed, with the time of the last counted view.
    /// </summary>
    public ViewedClassifiedIDsDictionary ViewedClassifiedIDs
    {
        get { return GetStoredValue<ViewedClassifiedIDsDictionary>("ViewedClassifiedIDs"); }
        set { SetStoredValue("ViewedClassifiedIDs", value); }
    }
}
