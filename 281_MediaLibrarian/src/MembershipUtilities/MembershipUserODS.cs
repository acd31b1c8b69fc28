/*
 * Exposes static methods, marked with DataObject attributes so an ObjectDataSource can bind to
 * them, that delete, update, list and sort ASP.NET membership users. The listing method asks the
 * core user manager for the users of the current site and looks up each one's MembershipUser. It
 * then hands the list to the private sort helper, which picks a comparison from a sort expression.
 * The update methods load the user by name and change only the fields whose values differ. They
 * call Membership.UpdateUser once at the end, and only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Collections;
using System.Security.Principal;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Security;
using System.Web;

namespace MembershipUtilities
{
    [System.ComponentModel.DataObject(true)]
    public class MembershipUserODS
    {
        #region Public methods

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Delete, true)]
        public static void Delete(string UserName)
        {
            // The second argument true asks the provider to delete the user's related data along
            // with the user.
            Membership.DeleteUser(UserName, true);
        }

        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Update, true)]
        public static void Update(string UserName, string email, bool isApproved, string comment,
            DateTime lastActivityDate, DateTime lastLoginDate)
        {
            // hasChanges records whether any field differed, so the provider update is skipped
            // when the submitted values match the stored ones.
            bool hasChanges = false;
            MembershipUser user = Membership.GetUser(UserName);
            
            // A null stored comment always counts as a change; otherwise CompareTo returns 0 only
            // when the texts match, so a stored "a" and a submitted "a" leave the comment
            // untouched.
            if (user.Comment == null || user.Comment.CompareTo(comment) != 0)
            {
                hasChanges = true;
                user.Comment = comment;
            }
            
            if (user.Email == null || user.Email.CompareTo(email) != 0)
            {
                hasChanges = true;
                user.Email = email;
            }

            if (user.IsApproved != isApproved)
            {
                hasChanges = true;
                user.IsApproved = isApproved;
            }

            if (hasChanges) Membership.UpdateUser(user);
        }

        /// <summary>
        /// This overload applies the same change-only pattern to the IsApproved flag alone.
        /// </summary>
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Update, false)]
        public static void Update(string Username, bool isApproved)
        {
            bool hasChanges = false;
            MembershipUser user = Membership.GetUser(Username);

            if (user.IsApproved != isApproved)
            {
                hasChanges = true;
                user.IsApproved = isApproved;
            }

            if (hasChanges) Membership.UpdateUser(user);
        }

        #endregion Public methods

        #region Special methods

        // for ObjectDataSource major performance instead of using dt's
        public static List<MembershipUser> GetMembersForCurrentSite(string sortData)
        {
            // The query has the form SiteName(current site name) and is passed to the core user
            // manager.
            string query = string.Format(
                "SiteName({0})",
                MediaLibrarianCore.Helpers.SiteHelper.GetCurrentSiteName());

            IList<MediaLibrarianCore.User> users = MediaLibrarianCore.UserManager.Instance.RetrieveQuery(query);
            List<MembershipUser> membershipUsers = new List<MembershipUser>();

            // A null or empty result yields an empty list rather than null, so a bound control
            // simply shows no rows.
            if (users == null || users.Count == 0) return membershipUsers;

            foreach (MediaLibrarianCore.User user in users)
            {
                // Users without a membership record are left out, so the result can be shorter
                // than the core list.
                MembershipUser mu = Membership.GetUser(user.UserID);
                if (mu != null) membershipUsers.Add(mu);
            }

            // sorting
            sortMembershipUserList(membershipUsers, sortData);

            return membershipUsers;
        }

        #endregion Special methods

        #region Private methods

        private static void sortMembershipUserList(List<MembershipUser> memberList, string sortData)
        {
            #region conditions

            if (memberList == null) return;

            // An empty sort expression becomes "LastActivityData", which matches no case label
            // below, so the default UserName comparison applies.
            if (string.IsNullOrEmpty(sortData)) sortData = "LastActivityData";

            #endregion conditions

            string sortDataFieldName = sortData;
            const string DescendingKeyword = "desc";
            // A trailing "desc" marks descending order: "UserNamedesc" gives the field name
            // "UserName", while plain "Email" is left unchanged.
            if (sortData.EndsWith(DescendingKeyword))
                sortDataFieldName = sortData.Substring(0, sortData.Length - DescendingKeyword.Length);

            Comparison<MembershipUser> com = null;

            switch (sortDataFieldName)
            {
                case "UserName":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.UserName.CompareTo(rhs.UserName);
                    });
                    break;
                case "Email":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        // If either email is null, the pair is treated as equal.
                        if (lhs.Email == null || rhs.Email == null) return 0;

                        return lhs.Email.CompareTo(rhs.Email);
                    });
                    break;
                case "CreationDate":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.CreationDate.CompareTo(rhs.CreationDate);
                    });
                    break;
                case "IsApproved":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.IsApproved.CompareTo(rhs.IsApproved);
                    });
                    break;
                case "IsOnline":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.IsOnline.CompareTo(rhs.IsOnline);
                    });
                    break;
                case "LastLoginDate":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.LastLoginDate.CompareTo(rhs.LastLoginDate);
                    });
                    break;
                case "LastActivityDate":
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.LastActivityDate.CompareTo(rhs.LastActivityDate);
                    });
                    break;

                // Any field name not listed above falls back to sorting by UserName.
                default:
                    com = new Comparison<MembershipUser>(delegate(MembershipUser lhs, MembershipUser rhs)
                    {
                        return lhs.UserName.CompareTo(rhs.UserName);
                    });
                    break;
            }
            
            // Descending order comes from sorting ascending and then reversing the whole list.
            if (sortData.EndsWith("desc"))
            {
                memberList.Sort(com);
                memberList.Reverse();
            }
            else
                memberList.Sort(com);            
        }

        #endregion Private methods
    }
}
