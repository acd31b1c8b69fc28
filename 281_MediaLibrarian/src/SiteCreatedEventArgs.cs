/*
 * Event data that carries the newly created site, held by the base class, along with the user
 * passed in alongside it.
 */
using MediaLibrarianCore;

/// <summary>
/// Summary description for SiteCreatedEventArgs
/// </summary>
public class SiteCreatedEventArgs : DataObjectArgs<Site>
{
    private User _user;

    public SiteCreatedEventArgs(Site siteCreated, User userCreated)
        : base(siteCreated)
    {
        _user = userCreated;
    }

    public User UserCreated
    {
        get
        {
            return _user;
        }
    }
}
