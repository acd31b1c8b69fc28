using MediaLibrarian.WebCode;

/// <summary>
/// Base of the pages that manage one component of a site (blog, classifieds, fun facts,
/// forms ...): only the site's admins may use them.
/// </summary>
public abstract class BaseComponentAdminPage : BaseComponentPage
{
    protected override bool IsCurrentRequestAuthorized()
    {
        return SecurityHelper.IsCurrentUserAnAdmin();
    }
}
