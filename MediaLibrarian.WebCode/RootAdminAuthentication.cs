using System;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;
using System.Xml;
using MediaLibrarianCore.Helpers;
using PrinoRen.Cryptography;

/// <summary>
/// Signs the root administrator in and out. The name is the Web.config setting
/// "MediaLibrarian.RootAdmin.UserName"; the encrypted password is the setting "RootAdminPassword"
/// of the root admin folder's Web.config (URLs.RootAdminWebConfigURL, written by the setup
/// wizard); a signed-in administrator carries an encrypted forms ticket in the cookie
/// RootAdminCookieName.
/// </summary>
public static class RootAdminAuthentication
{
    public const string RootAdminCookieName = ".MEDIALIBRARIANROOTADMIN";
    public const string RootAdminLoginURL = "~/Root/Admin/Login.aspx";
    public const string SuccessDescription = "Success";

    /// <summary>
    /// The encryption of the stored password.
    /// </summary>
    public static Symmetric GetEncrypter()
    {
        return new Symmetric();
    }

    public static string GetRootAdminUserName()
    {
        return ConfigHelper.GetAppSettingOrDefault("MediaLibrarian.RootAdmin.UserName", null);
    }

    /// <summary>
    /// Signs the administrator in when the name and password match the settings; the
    /// description is "Success" or why it failed.
    /// </summary>
    public static bool Authenticate(string userName, string password, out string description)
    {
        string storedName = GetRootAdminUserName();
        string storedPassword = getStoredPassword();
        if (String.IsNullOrEmpty(storedName) || String.IsNullOrEmpty(storedPassword))
        {
            description = MediaLibrarianCore.TH.Translate("RootAdminAuthentication", "Text_NoRootAdmin");
            return false;
        }
        if (String.Compare(userName, storedName, true) != 0 || String.IsNullOrEmpty(password) || GetEncrypter().Encrypt(password) != storedPassword)
        {
            description = MediaLibrarianCore.TH.Translate("RootAdminAuthentication", "Text_WrongUserNameOrPassword");
            return false;
        }
        var ticket = new FormsAuthenticationTicket(1, storedName, DateTime.Now, DateTime.Now.AddMinutes(60), false, "RootAdmin");
        HttpContext.Current.Response.Cookies.Add(new HttpCookie(RootAdminCookieName, FormsAuthentication.Encrypt(ticket)) { HttpOnly = true });
        description = SuccessDescription;
        return true;
    }

    private static string getStoredPassword()
    {
        var webConfig = new XmlDocument();
        webConfig.Load(HostingEnvironment.MapPath(URLs.RootAdminWebConfigURL));
        XmlNode passwordEntry = webConfig.SelectSingleNode("configuration/appSettings/add[@key=\"RootAdminPassword\"]/@value");
        return passwordEntry == null ? null : passwordEntry.Value;
    }

    /// <summary>
    /// Whether the request carries the ticket of the configured root administrator.
    /// </summary>
    public static bool AuthorizeRequest()
    {
        HttpCookie cookie = HttpContext.Current.Request.Cookies[RootAdminCookieName];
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
        return ticket != null && !ticket.Expired && ticket.UserData == "RootAdmin" && String.Compare(ticket.Name, GetRootAdminUserName(), true) == 0;
    }

    /// <summary>
    /// Removes the ticket and sends the request to the root admin login page; a request for the
    /// login page itself is left as it is.
    /// </summary>
    public static void SignOut()
    {
        HttpContext context = HttpContext.Current;
        if (String.Compare(context.Request.AppRelativeCurrentExecutionFilePath, RootAdminLoginURL, true) == 0)
            return;
        context.Response.Cookies.Add(new HttpCookie(RootAdminCookieName, String.Empty) { Expires = DateTime.Now.AddYears(-1) });
        context.Response.Redirect(RootAdminLoginURL);
    }
}
