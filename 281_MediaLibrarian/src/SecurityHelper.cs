/*
 * Static access point to membership and roles for the current request. It checks authentication
 * and admin status, looks up the current user and site owners, and approves, blocks and opts users
 * in or out of notifications. Approval also sends an email built from a template with placeholders
 * replaced. The static constructor confirms, when an HTTP context exists, that the configured role
 * and membership providers are the MediaLibrarian ones, which later casts to those types rely on.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

public static class SecurityHelper
{
    /// <summary>
    /// Throws HttpException when there is no HTTP context or when either configured provider is of
    /// another type.
    /// </summary>
    private static void checkRuntimeObjects()
    {
        if (HttpContext.Current == null) throw new System.Web.HttpException("runtime object HttpContext.Current is null");
        MediaLibrarianCore.MediaLibrarianRoleProvider roleProvider = Roles.Provider as MediaLibrarianCore.MediaLibrarianRoleProvider;
        if (roleProvider == null) throw new System.Web.HttpException("in web.config, role provider is not defined as MediaLibrarianRoleProvider");
        MediaLibrarianCore.MediaLibrarianMembershipProvider membershipProvider = Membership.Provider as MediaLibrarianCore.MediaLibrarianMembershipProvider;
        if (membershipProvider == null) throw new System.Web.HttpException("in web.config, membership provider is not defined as MediaLibrarianMembershipProvider");
    }

    static SecurityHelper()

    {

        // Outside a request the checks are skipped. An exception thrown here would surface as
        // TypeInitializationException and leave the class unusable for the rest of the app domain.
        if (HttpContext.Current != null) checkRuntimeObjects();

    }

    public static bool IsCurrentRequestAuthenticated()
    {
        // GetUser with no arguments returns the logged-on user, or null when the request is
        // anonymous. A blocked user, whose IsApproved is false, counts as not authenticated.
        MembershipUser user = Membership.GetUser();
        if (user != null)
            return user.IsApproved;
        return false;
    }

    /// <summary>
    /// Sends a 401 Response Header, without a request URL
    /// </summary>
    public static void RedirectResponseToLoginPage()
    {
        // Response.End ends the request by throwing ThreadAbortException, so code after a call to
        // this method does not run.
        System.Web.HttpContext.Current.Response.StatusCode = 401;
        System.Web.HttpContext.Current.Response.End();
    }

    /// <summary>
    /// Membership in the Administrators role is enough. Otherwise the user's IsMaster flag decides,
    /// and false is returned if no User is found.
    /// </summary>
    public static bool IsCurrentUserAnAdmin()
    {
        if (HttpContext.Current.User == null) return false;
        if (HttpContext.Current.User.IsInRole("Administrators")) return true;
        User user = Membership.GetUser() as User;
        if (user == null) return false;
        return user.IsMaster;
    }

    public static Guid? GetCurrentUserMembershipID()
    {
        User user = Membership.GetUser() as User;
        if (user != null) return user.UserID;
        return null;
    }

    public static User GetCurrentUser()
    {
        return Membership.GetUser() as User;
    }

    public static User GetCurrentSiteOwner()
    {
        // The first name in the SiteOwners role is taken as the owner. Unlike GetSiteOwner, this
        // throws when there is none instead of returning null.
        string[] admins = Roles.GetUsersInRole("SiteOwners");
        if (admins == null || admins.Length == 0) throw new InvalidOperationException(string.Format("no SiteOwner found for site {0}", SiteHelper.GetCurrentSiteName()));
        return (User)Membership.GetUser(admins[0]);
    }

    /// <summary>
    /// Gets all users excluding site owners and masters
    /// </summary>
    public static List<User> GetCurrentSiteRegularUsers()
    {
        MembershipUserCollection allUsers = Membership.GetAllUsers();
        List<User> retVal = new List<User>();
        // foreach casts each MembershipUser to User, so an entry of another type would throw
        // InvalidCastException.
        foreach (User user in allUsers)
            if (!user.IsSiteOwner() && !user.IsMaster)
                retVal.Add(user);
        return retVal;

    }

    public static User GetSiteOwner(string siteName)
    {
        // Defaults to updating the owner's online status.
        return GetSiteOwner(siteName, true);
    }

    public static User GetSiteOwner(string siteName, bool updateOnlineStatus)
    {
        // Goes through the MediaLibrarian providers with an explicit site name, so it can read
        // owners of sites other than the current one. It returns null when a site has no owner.
        string ownerName = GetSiteOwnerName(siteName);
        if (string.IsNullOrEmpty(ownerName)) return null;
        MediaLibrarianCore.MediaLibrarianMembershipProvider membershipProvider = Membership.Provider as MediaLibrarianCore.MediaLibrarianMembershipProvider;
        return membershipProvider.GetUser(ownerName, siteName, updateOnlineStatus);
    }

    public static string GetSiteOwnerName(string siteName)
    {
        MediaLibrarianCore.MediaLibrarianRoleProvider roleProvider = Roles.Provider as MediaLibrarianCore.MediaLibrarianRoleProvider;
        string[] admins = roleProvider.GetUsersInRole("SiteOwners", siteName);
        if (admins == null || admins.Length == 0) return null;
        return admins[0];
    }

    public static void ApproveUser(User user, SiteHelper siteHelperObject)
    {
        if (user == null) throw new ArgumentNullException("user", "user must not be null");
        if (siteHelperObject == null) throw new ArgumentNullException("siteHelperObject", "siteHelperObject must not be null");
        // The flag is saved before the email goes out. If UpdateUser throws, no email is sent.
        user.IsApproved = true;
        Membership.UpdateUser(user);//UpdateUser checks "IsApproved" attribute and updates it
        sendUserApprovedEmail(user, siteHelperObject);
    }

    public static void BlockUser(User user)
    {
        if (user == null) throw new ArgumentNullException("user", "user must not be null");
        user.IsApproved = false;
        Membership.UpdateUser(user);//UpdateUser checks "IsApproved" attribute and updates it
    }

    public static void OptInUser(User user)
    {
        if (user == null) throw new ArgumentNullException("user", "user must not be null");
        // Saved through UserManager rather than Membership.UpdateUser.
        user.NotificationsOptOut = false;
        UserManager.Instance.Save(user);
    }

    public static void OptOutUser(User user, bool? byHimself)
    {
        if (user == null) throw new ArgumentNullException("user", "user must not be null");
        user.NotificationsOptOut = true;
        // A null byHimself leaves NotificationsOptOutByUser as it was.
        if (byHimself.HasValue) user.NotificationsOptOutByUser = byHimself.Value;
        UserManager.Instance.Save(user);
    }

    private static void sendUserApprovedEmail(User user, SiteHelper siteHelperObject)
    {
        if (user == null) throw new ArgumentNullException("user must not be null");
        MediaLibrarianMailMessage mailMessage = new MediaLibrarianMailMessage();
        mailMessage.AddTOAddresses(user.Email);
        // The subject resource is formatted with the user's site name as {0} and the root site
        // name as {1}.
        mailMessage.Subject = string.Format(MediaLibrarian.WebCode.Resources.Helpers.YourMembershipHasBeenApproved, siteHelperObject.SiteName, SiteHelper.RootSiteName);
        mailMessage.IsBodyHtml = false;
        mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
        // The plain-text body template is read from an application-relative path, and its
        // placeholders are then filled in by replaceVariablesEmail.
        string mailBodyWithPlaceHolders = FileUtils.ReadAllTextFromURL("~/Templates/emails/email_user_approved.txt", true);
        mailMessage.Body = replaceVariablesEmail(mailBodyWithPlaceHolders, user, siteHelperObject);
        MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();
        client.Send(mailMessage);
    }

    private static string replaceVariablesEmail(string text, User user, SiteHelper siteHelperObject)
    {
        // An empty or null template is returned unchanged. Each RegexReplacementVariables entry is
        // used as a regex pattern.
        if (string.IsNullOrEmpty(text)) return text;
        if (user == null) throw new ArgumentNullException("user must not be null");
        text = Regex.Replace(text, RegexReplacementVariables.UserName, user.UserName, RegexOptions.IgnoreCase);
        // Each "$" is doubled so that a "$" in the note, for example in a password, is not read as
        // a regex substitution reference.
        text = Regex.Replace(text, RegexReplacementVariables.PasswordNote, getPasswordNote(user, siteHelperObject).Replace("$", "$$"));
        text = Regex.Replace(text, RegexReplacementVariables.SiteName, siteHelperObject.SiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, RegexReplacementVariables.ChangePasswordURL, siteHelperObject.External_ChangePasswordURL, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, RegexReplacementVariables.SiteTopURL, siteHelperObject.External_HomeURL, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, RegexReplacementVariables.MemberLocatorApplication, SiteHelper.RootSiteName, RegexOptions.IgnoreCase);
        text = Regex.Replace(text, RegexReplacementVariables.RetrievePasswordURL, siteHelperObject.External_RetrievePasswordURL);
        text = Regex.Replace(text, RegexReplacementVariables.MembersGuideURL, URLs.External_MembersGuideURL);
        return text;
    }

    private static string getPasswordNote(User user, SiteHelper siteHelperObject)
    {
        if (user == null) throw new ArgumentNullException("user must not be null");
        if (user.AutoGeneratedPasswordOrDefault)
            return string.Format(MediaLibrarian.WebCode.Resources.Helpers.Password + Environment.NewLine, user.GetPassword());
        else
            return string.Format(MediaLibrarian.WebCode.Resources.Helpers.IfYouDoNotRememberPasswordFollowThisLink, siteHelperObject.External_RetrievePasswordURL);
    }
}
