using System;
using System.Web;
using System.Web.Security;

/// <summary>
/// Remembers, across the sites of the portal, the site member who proved an account on one of
/// them: an encrypted forms ticket holding the user name and the site name, in the cookie
/// RootAuthenticationCookieName on the whole portal.
/// </summary>
public static partial class RootAuthentication
{
    public const string RootAuthenticationCookieName = ".MEDIALIBRARIANMEMBER";
    public static readonly TimeSpan TicketLifetime = TimeSpan.FromMinutes(30);

    /// <summary>
    /// Gives the browser the ticket of the site's user.
    /// </summary>
    public static void SetAuthCookie(string userName, string siteName)
    {
        if (String.IsNullOrEmpty(userName)) throw new ArgumentNullException("userName", "userName can't be null");
        if (String.IsNullOrEmpty(siteName)) throw new ArgumentNullException("siteName", "siteName can't be null");
        var ticket = new FormsAuthenticationTicket(1, userName, DateTime.Now, DateTime.Now.Add(TicketLifetime), false, siteName);
        HttpContext.Current.Response.Cookies.Add(new HttpCookie(RootAuthenticationCookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true, Path = "/" });
    }

    /// <summary>
    /// Whether the request carries a valid, unexpired ticket; gives its site and user names.
    /// </summary>
    public static bool CurrentRequestHoldsValidTicket(out string siteName, out string userName)
    {
        siteName = userName = null;
        HttpCookie cookie = HttpContext.Current.Request.Cookies[RootAuthenticationCookieName];
        if (cookie == null || String.IsNullOrEmpty(cookie.Value))
            return false;
        FormsAuthenticationTicket ticket;
        try
        {
            ticket = FormsAuthentication.Decrypt(cookie.Value);
        }
        catch (Exception)
        {
            return false;
        }
        if (ticket == null || ticket.Expired || String.IsNullOrEmpty(ticket.UserData))
            return false;
        siteName = ticket.UserData;
        userName = ticket.Name;
        return true;
    }
}
