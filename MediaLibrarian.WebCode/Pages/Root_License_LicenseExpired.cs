using MediaLibrarian.WebCode;

/// <summary>
/// The page a request without a valid licence is sent to (URLs.RootLicenseExpiredURL). As a
/// BaseRootPage named LicenseExpired.aspx it is exempt from the licence check itself.
/// </summary>
public class Root_License_LicenseExpired : BaseRootPage
{
}
