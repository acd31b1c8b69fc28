using System.Collections.ObjectModel;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    public sealed partial class SiteManager
    {
        /// <summary>
        /// One page of all the sites for an object data source, in the sort order; the total is
        /// kept for GetTotalCount.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<Site> RetrievePageForObjectDataSource(string sortClause, int maximumRows, int startRowIndex)
        {
            return RetrievePageForObjectDataSource(null, sortClause, maximumRows, startRowIndex);
        }
    }
}
