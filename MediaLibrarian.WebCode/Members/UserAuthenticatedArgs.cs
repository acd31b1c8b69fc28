using System;

/// <summary>
/// A site member proved the account: the site, the user and whether the user owns the site.
/// Handlers set IsUserAccepted when they take the user.
/// </summary>
public class UserAuthenticatedArgs : EventArgs
{
    private readonly string _siteName;
    private readonly string _userName;
    private readonly bool _isSiteOwner;

    public UserAuthenticatedArgs(string siteName, string userName, bool isSiteOwner)
    {
        _siteName = siteName;
        _userName = userName;
        _isSiteOwner = isSiteOwner;
    }

    public string SiteName
    {
        get { return _siteName; }
    }

    public string UserName
    {
        get { return _userName; }
    }

    public bool IsSiteOwner
    {
        get { return _isSiteOwner; }
    }

    public bool IsUserAccepted { get; set; }
}
