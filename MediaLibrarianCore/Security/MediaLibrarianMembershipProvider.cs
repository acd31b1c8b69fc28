using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Security;
using MediaLibrarianCore.Helpers;
using PrinoRen.Cryptography;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Membership of the portal's sites over the User table: a user name is unique within its
    /// site; calls without a site name work on the current request's site, where master users
    /// are found as well. Passwords are stored encrypted, so they can be mailed back.
    /// </summary>
    public partial class MediaLibrarianMembershipProvider : MembershipProvider
    {
        private readonly Symmetric _symmetric = new Symmetric();
        private string _applicationName = "/";
        private int _minRequiredPasswordLength = 4;

        public override void Initialize(string name, NameValueCollection config)
        {
            if (config == null) throw new ArgumentNullException("config", "config can't be null");
            base.Initialize(String.IsNullOrEmpty(name) ? "MediaLibrarianMembershipProvider" : name, config);
            if (!String.IsNullOrEmpty(config["applicationName"]))
                _applicationName = config["applicationName"];
            if (!String.IsNullOrEmpty(config["minRequiredPasswordLength"]))
                _minRequiredPasswordLength = Int32.Parse(config["minRequiredPasswordLength"]);
        }

        #region settings

        public override string ApplicationName { get { return _applicationName; } set { _applicationName = value; } }
        public override bool EnablePasswordRetrieval { get { return true; } }
        public override bool EnablePasswordReset { get { return true; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return false; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Encrypted; } }
        public override int MaxInvalidPasswordAttempts { get { return Int32.MaxValue; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override int MinRequiredPasswordLength { get { return _minRequiredPasswordLength; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override string PasswordStrengthRegularExpression { get { return String.Empty; } }

        #endregion

        #region users

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            return CreateUser(username, password, email, isApproved, SiteHelper.GetCurrentSiteName(), out status);
        }

        /// <summary>
        /// Creates a user of the site (a null site name makes a user of no site, e.g. a master).
        /// </summary>
        public User CreateUser(string username, string password, string email, bool isApproved, string siteName, out MembershipCreateStatus status)
        {
            if (String.IsNullOrEmpty(username) || username.Trim() != username)
                status = MembershipCreateStatus.InvalidUserName;
            else if (password == null || password.Length < MinRequiredPasswordLength)
                status = MembershipCreateStatus.InvalidPassword;
            else if (UserManager.Instance.Retrieve(username, siteName) != null || (siteName == null && UserManager.Instance.RetrieveMaster(username) != null))
                status = MembershipCreateStatus.DuplicateUserName;
            else
                status = MembershipCreateStatus.Success;
            if (status != MembershipCreateStatus.Success)
                return null;

            User user = DataManager.ObjectSpace.GetObject<User>();
            user.Name = username;
            user.SiteName = siteName;
            user.Email = email;
            user.IsApproved = isApproved;
            user.Created = user.PasswordChanged = user.LastActivityDate = user.LastLoginDate = DateTime.Now;
            user.EncryptedPassword = _symmetric.EncryptURLSafe(password);
            UserManager.Instance.Save(user);
            return user;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            return GetUser(username, SiteHelper.GetCurrentSiteName(), userIsOnline);
        }

        /// <summary>
        /// The user of the site with the name, else a master user with the name; null when none.
        /// </summary>
        public User GetUser(string username, string siteName, bool userIsOnline)
        {
            if (String.IsNullOrEmpty(username))
                return null;
            User user = UserManager.Instance.Retrieve(username, siteName) ?? UserManager.Instance.RetrieveMaster(username);
            return touch(user, userIsOnline);
        }

        public User GetUser(string username, string siteName)
        {
            return GetUser(username, siteName, false);
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            if (!(providerUserKey is Guid))
                throw new ArgumentException("The key of a user is its Guid.", "providerUserKey");
            return touch(UserManager.Instance.Retrieve((Guid)providerUserKey), userIsOnline);
        }

        private static User touch(User user, bool userIsOnline)
        {
            if (user != null && userIsOnline)
            {
                user.LastActivityDate = DateTime.Now;
                UserManager.Instance.Save(user);
            }
            return user;
        }

        public override bool ValidateUser(string username, string password)
        {
            return ValidateUser(username, password, SiteHelper.GetCurrentSiteName());
        }

        /// <summary>
        /// Whether the approved user of the site (or a master user) has the password.
        /// </summary>
        public bool ValidateUser(string username, string password, string siteName)
        {
            User user = GetUser(username, siteName, false);
            if (user == null || !user.IsApproved || password == null || decrypt(user) != password)
                return false;
            user.LastLoginDate = user.LastActivityDate = DateTime.Now;
            UserManager.Instance.Save(user);
            return true;
        }

        public override void UpdateUser(MembershipUser user)
        {
            User stored = user as User;
            if (stored == null) throw new ProviderException("Only users of type User can be updated.");
            UserManager.Instance.Save(stored);
        }

        /// <summary>
        /// Saves a user of the site (or a master user, who may be edited from any site).
        /// </summary>
        public void UpdateUser(User user, string siteName)
        {
            if (user == null) throw new ArgumentNullException("user", "user can't be null");
            if (!user.IsMaster && String.Compare(user.SiteName, siteName, true) != 0)
                throw new ProviderException(String.Format("User {0} is not a user of the site {1}.", user.UserName, siteName));
            UserManager.Instance.Save(user);
        }

        /// <summary>
        /// The user of the site with the name, else the first one with the e-mail address; null
        /// when none.
        /// </summary>
        public User GetUserByNameOrEmail(string userNameOrEmail, string siteName)
        {
            if (String.IsNullOrEmpty(userNameOrEmail) || String.IsNullOrEmpty(siteName))
                return null;
            return UserManager.Instance.Retrieve(userNameOrEmail, siteName)
                ?? UserManager.Instance.GetAllUsers(siteName).FirstOrDefault(u => String.Compare(u.Email, userNameOrEmail, true) == 0);
        }

        /// <summary>
        /// The password of the site's user (or of a master user); null when there is no such user.
        /// </summary>
        public string GetPasswordForUser(string username, string siteName)
        {
            User user = GetUser(username, siteName, false);
            return user == null ? null : decrypt(user);
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            User user = GetUser(username, SiteHelper.GetCurrentSiteName(), false);
            if (user == null)
                return false;
            UserManager.Instance.Delete(user);
            return true;
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            return toCollection(UserManager.Instance.GetAllUsers(SiteHelper.GetCurrentSiteName()), pageIndex, pageSize, out totalRecords);
        }

        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            return toCollection(UserManager.Instance.GetAllUsers(SiteHelper.GetCurrentSiteName()), pageIndex, pageSize, out totalRecords,
                u => u.UserName.IndexOf(usernameToMatch ?? String.Empty, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords)
        {
            return toCollection(UserManager.Instance.GetAllUsers(SiteHelper.GetCurrentSiteName()), pageIndex, pageSize, out totalRecords,
                u => (u.Email ?? String.Empty).IndexOf(emailToMatch ?? String.Empty, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public override string GetUserNameByEmail(string email)
        {
            foreach (User user in UserManager.Instance.GetAllUsers(SiteHelper.GetCurrentSiteName()))
                if (String.Compare(user.Email, email, true) == 0)
                    return user.UserName;
            return null;
        }

        public override int GetNumberOfUsersOnline()
        {
            int online = 0;
            foreach (User user in UserManager.Instance.GetAllUsers(SiteHelper.GetCurrentSiteName()))
                if (user.IsOnline)
                    online++;
            return online;
        }

        private static MembershipUserCollection toCollection(System.Collections.Generic.IList<User> users, int pageIndex, int pageSize, out int totalRecords, Predicate<User> match = null)
        {
            var result = new MembershipUserCollection();
            var found = new System.Collections.Generic.List<User>(users).FindAll(match ?? (u => true));
            totalRecords = found.Count;
            for (int i = pageIndex * pageSize; i < found.Count && i < (pageIndex + 1) * pageSize; i++)
                result.Add(found[i]);
            return result;
        }

        #endregion

        #region passwords

        public override string GetPassword(string username, string answer)
        {
            User user = GetUser(username, SiteHelper.GetCurrentSiteName(), false);
            if (user == null) throw new ProviderException(String.Format("User {0} not found.", username));
            return decrypt(user);
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            User user = GetUser(username, SiteHelper.GetCurrentSiteName(), false);
            if (user == null || decrypt(user) != oldPassword || newPassword == null || newPassword.Length < MinRequiredPasswordLength)
                return false;
            setPassword(user, newPassword, false);
            return true;
        }

        public override string ResetPassword(string username, string answer)
        {
            User user = GetUser(username, SiteHelper.GetCurrentSiteName(), false);
            if (user == null) throw new ProviderException(String.Format("User {0} not found.", username));
            string password = Membership.GeneratePassword(Math.Max(8, MinRequiredPasswordLength), 0);
            setPassword(user, password, true);
            return password;
        }

        private void setPassword(User user, string password, bool autoGenerated)
        {
            user.EncryptedPassword = _symmetric.EncryptURLSafe(password);
            user.PasswordChanged = DateTime.Now;
            user.AutoGeneratedPassword = autoGenerated;
            UserManager.Instance.Save(user);
        }

        private string decrypt(User user)
        {
            try
            {
                return _symmetric.DecryptURLSafe(user.EncryptedPassword);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer)
        {
            throw new NotSupportedException("The portal asks no password question.");
        }

        public override bool UnlockUser(string userName)
        {
            return GetUser(userName, SiteHelper.GetCurrentSiteName(), false) != null;
        }

        #endregion
    }
}
