using System;
using System.Web;
using MediaLibrarianCore.Helpers;
using PrinoRen.Security;

/// <summary>
/// Why a licence refused a request.
/// </summary>
public enum LicenseRejectionReason
{
    None = 0,
    TooManySites = 1
}

/// <summary>
/// The portal's licence for requests and features. No licence can be installed (its evaluation
/// is missing from the project), so it refuses: the licence is never authorized and no site may
/// be created. Validate forwards the component licensing of the licensed types to
/// System.ComponentModel.LicenseManager.
/// </summary>
public sealed class LicenseManager
{
    private static readonly object _syncLock = new object();
    private static LicenseManager _instance;

    private LicenseManager()
    {
    }

    public static LicenseManager Instance
    {
        get
        {
            if (_instance == null)
                lock (_syncLock)
                    if (_instance == null)
                        _instance = new LicenseManager();
            return _instance;
        }
    }

    /// <summary>
    /// Checks for a valid licence: false, since none can be installed.
    /// </summary>
    public bool AuthorizeLicense()
    {
        return false;
    }

    /// <summary>
    /// The number of sites the licence allows: none.
    /// </summary>
    public long? GetNumberOfSites()
    {
        return 0;
    }

    /// <summary>
    /// Stops the creation of a site above the licensed number: in a request it redirects to the
    /// LicenseLimit page with the reason TooManySites; elsewhere it throws LicenseException.
    /// </summary>
    public void CheckNumberOfSites()
    {
        long? allowed = GetNumberOfSites();
        if (allowed == null || MediaLibrarianCore.SiteManager.Instance.GetTotalNumber() < allowed.Value)
            return;
        HttpContext context = HttpContext.Current;
        if (context == null)
            throw new System.ComponentModel.LicenseException(typeof(MediaLibrarianCore.Site), null, "The licence allows no more sites.");
        var reason = new SecureQueryParameter<LicenseRejectionReason>(LicenseRejectionReason.TooManySites, null);
        context.Response.Redirect(URLs.AddQueryParameter(URLs.RootLicenseLimitURL, QueryParams.RejectionReason, reason.EncryptedString, true));
    }

    /// <summary>
    /// Validates the licence of a type that names a licence provider.
    /// </summary>
    public static void Validate(Type type)
    {
        System.ComponentModel.LicenseManager.Validate(type);
    }
}
