using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MediaLibrarianCore
{
    /// <summary>
    /// Looking up sites for members: by a where expression, by one of their users, at random.
    /// </summary>
    public sealed partial class SiteManager
    {
        /// <summary>
        /// The sites matching the where expression (SQL), in the sort order.
        /// </summary>
        public IList<Site> RetrieveSQLQuery(string whereExpression, string sortExpression)
        {
            return RetrieveQuery(whereExpression, sortExpression);
        }

        /// <summary>
        /// The sites with a user of the name or e-mail address (ignoring case), by name.
        /// </summary>
        public Collection<Site> RetrieveForUserOrEmail(string userNameOrEmail)
        {
            if (String.IsNullOrEmpty(userNameOrEmail))
                return new Collection<Site>();
            return Query("SiteName IN (SELECT SiteName FROM [User] WHERE Name = @p0 COLLATE NOCASE OR Email = @p0 COLLATE NOCASE)", "SiteName", userNameOrEmail);
        }

        /// <summary>
        /// Up to count sites picked at random, none of those to exclude.
        /// </summary>
        public Collection<Site> RetrieveRandom(int count, IEnumerable<Site> exclude)
        {
            if (count < 0) throw new ArgumentOutOfRangeException("count", "count can't be negative");
            object[] names = (exclude ?? new Site[0]).Select(s => (object)s.SiteName).ToArray();
            string where = names.Length == 0 ? null
                : String.Format("SiteName NOT IN ({0})", String.Join(", ", Enumerable.Range(0, names.Length).Select(i => "@p" + i).ToArray()));
            return count == 0 ? new Collection<Site>() : ObjectSpace.GetCollection<Site>(where, "RANDOM()", count, 0, names);
        }
    }
}
