/*
 * Extends the toolkit's RSS document handler with a public 50-item limit constant and a SiteHelper
 * that subclasses can read.
 */
using System.Web;
using RssToolkit.Rss;

using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode.HttpHandlers
{
    public class FeedHttpHandler : RssDocumentHttpHandler
    {
        #region Constants
        
        public const  int MAX_FEED_COUNT = 50;

        #endregion

        #region Properties
        
        private SiteHelper _siteHelper;
        protected SiteHelper SiteHelperObject
        {
            get
            {
                // The helper is created on first read, and later reads on this handler return that
                // same instance.
                if (_siteHelper == null) _siteHelper = new SiteHelper();
                return _siteHelper;
            }
        }
       
        

        #endregion
    }
}
