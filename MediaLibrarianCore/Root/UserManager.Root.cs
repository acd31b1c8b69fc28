using System;
using System.ComponentModel;
using System.Data;

namespace MediaLibrarianCore
{
    public sealed partial class UserManager
    {
        /// <summary>
        /// The users of all sites as rows for a grid, by site and name: UserId (the key),
        /// UserName, Email, ApplicationName (the site; empty for a user of no site),
        /// CreationDate and IsApproved.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public static DataTable GetUsersOfAllSites()
        {
            var table = new DataTable("Users");
            table.Columns.Add("UserId", typeof(Guid));
            table.Columns.Add("UserName", typeof(string));
            table.Columns.Add("Email", typeof(string));
            table.Columns.Add("ApplicationName", typeof(string));
            table.Columns.Add("CreationDate", typeof(DateTime));
            table.Columns.Add("IsApproved", typeof(bool));
            foreach (User user in Instance.RetrieveAll("SiteName, Name"))
                table.Rows.Add(user.UserID, user.UserName, user.Email, user.SiteName ?? String.Empty, user.CreationDate, user.IsApproved);
            return table;
        }
    }
}
