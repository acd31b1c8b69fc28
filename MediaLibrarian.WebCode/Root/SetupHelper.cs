using System;
using System.Web;

/// <summary>
/// Where the root setup was started from. The root admin's link to the setup carries
/// "fromAdmin=true"; the setup page keeps that in the session, so its later postbacks know it.
/// </summary>
public static partial class SetupHelper
{
    public const string InvokedFromAdminQueryParameter = "fromAdmin";
    private const string InvokedFromAdminSessionKey = "SetupHelper.InvokedFromAdmin";

    public static bool QueryStringSaysSetupWasInvokedFromAdmin()
    {
        return String.Compare(HttpContext.Current.Request.QueryString[InvokedFromAdminQueryParameter], bool.TrueString, true) == 0;
    }

    public static void MarkSetupAsInvokedFromAdmin()
    {
        HttpContext.Current.Session[InvokedFromAdminSessionKey] = true;
    }

    public static bool WasSetupInvokedFromAdmin()
    {
        var session = HttpContext.Current.Session;
        return session != null && session[InvokedFromAdminSessionKey] is bool && (bool)session[InvokedFromAdminSessionKey];
    }
}
