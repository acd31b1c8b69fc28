using System;
using System.Web;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using RssToolkit.Rss;

namespace MediaLibrarian.WebCode.HttpHandlers
{
    /// <summary>
    /// The RSS feed of a site's blog (SiteHelper.BlogFeedURL): its latest posted posts. A site
    /// that requires login gives its feed only to its logged in members.
    /// </summary>
    public class BlogFeedHttpHandler : FeedHttpHandler
    {
        protected override void PopulateChannel(string channelName, string userName)
        {
            Site site = SiteHelperObject.SiteObject;
            if (site == null)
                throw new HttpException(404, "The site doesn't exist.");
            if (site.RequiresLogin() && !SecurityHelper.IsCurrentRequestAuthenticated())
                throw new HttpException(403, "The site's blog is for its members only.");

            string componentName = BlogPostManager.Instance.GetComponentName(SiteHelperObject);
            Channel.Title = String.Format("{0} - {1}", site.SiteName, componentName);
            Channel.Link = URLs.ResolveToExternal(SiteHelperObject.BlogURL);
            Channel.Description = componentName;
            foreach (BlogPost post in BlogPostManager.Instance.RetrieveLatest(site.SiteName, MAX_FEED_COUNT, null))
            {
                Channel.Items.Add(new RssItem
                {
                    Title = post.Title,
                    Link = post.GetExternalURL(SiteHelperObject),
                    Description = post.Description,
                    PubDate = post.PostDate
                });
            }
        }
    }
}
