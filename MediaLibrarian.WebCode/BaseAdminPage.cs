/// <summary>
/// Base page of a site's administration: only the site's admins may use it.
/// </summary>
public abstract class BaseAdminPage : BasePage
{
    protected override bool IsCurrentRequestAuthorized()
    {
        return SecurityHelper.IsCurrentUserAnAdmin();
    }
}
