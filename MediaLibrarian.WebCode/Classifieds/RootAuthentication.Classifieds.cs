using System;
using System.Web;

public static partial class RootAuthentication
{
    /// <summary>
    /// Removes the member's ticket and asks for the page again, which then asks who the visitor is.
    /// </summary>
    public static void SignOut()
    {
        HttpContext context = HttpContext.Current;
        context.Response.Cookies.Add(new HttpCookie(RootAuthenticationCookieName, String.Empty) { Expires = DateTime.Now.AddYears(-1), Path = "/" });
        context.Response.Redirect(context.Request.RawUrl);
    }
}
