using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Dynamic.Core;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The members of a site: owners apart from the others, and pages of them for grids.
    /// </summary>
    public sealed partial class UserManager
    {
        /// <summary>
        /// One page of the site's users (by name) that match a Dynamic LINQ condition over their
        /// properties, e.g. "LoggedInAtLeastOnce == @0" with whereParams { true }; startRowIndex
        /// is the first row, maximumRows the page size (0: all). The total is kept for
        /// GetTotalCount.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<User> RetrieveSiteUsersForObjectDataSource(string siteName, string whereClause, object[] whereParams, int maximumRows, int startRowIndex)
        {
            if (siteName == null) throw new ArgumentNullException("siteName", "siteName can't be null");
            IQueryable<User> users = GetAllUsers(siteName).AsQueryable();
            if (!String.IsNullOrWhiteSpace(whereClause))
                users = users.Where(whereClause, whereParams ?? new object[0]);
            List<User> found = users.ToList();
            SetTotalCount(found.Count);
            return (maximumRows > 0 ? found.Skip(startRowIndex).Take(maximumRows) : found).ToList();
        }
    }
}
