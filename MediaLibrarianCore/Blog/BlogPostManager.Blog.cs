using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MediaLibrarianCore
{
    public sealed partial class BlogPostManager
    {
        /// <summary>
        /// The event the observers of a post's comments observe.
        /// </summary>
        public const string NewFeedbackEvent = "New_BlogPost_Feedback";

        private const string PostedWhere = "SiteName = @p0 AND PostDate IS NOT NULL AND PostDate <= @p1";
        private const string NewestFirst = "PostDate DESC";

        /// <summary>
        /// The site's posted posts (dated now or earlier), newest first.
        /// </summary>
        public Collection<BlogPost> RetrievePostedForSite(string siteName)
        {
            return Query(PostedWhere, NewestFirst, siteName, DateTime.Now);
        }

        /// <summary>
        /// The site's posted posts with the tag (any case; all posts when the tag is empty),
        /// newest first, at most limit of them (all when null).
        /// </summary>
        public IList<BlogPost> RetrievePostedForSite(string siteName, string tag, int? limit)
        {
            IEnumerable<BlogPost> posts = RetrievePostedForSite(siteName);
            if (!String.IsNullOrEmpty(tag))
                posts = posts.Where(post => post.TagList.Contains(tag, StringComparer.OrdinalIgnoreCase));
            return limitTo(posts, limit);
        }

        /// <summary>
        /// The site's posts posted in the month, newest first, at most limit of them (all when
        /// null); none for a month that doesn't exist.
        /// </summary>
        public IList<BlogPost> RetrievePostedForSite(string siteName, int month, int year, int? limit)
        {
            if (month < 1 || month > 12 || year < 1 || year > 9998)
                return new List<BlogPost>();
            DateTime first = new DateTime(year, month, 1);
            return limitTo(Query(PostedWhere + " AND PostDate >= @p2 AND PostDate < @p3", NewestFirst, siteName, DateTime.Now, first, first.AddMonths(1)), limit);
        }

        /// <summary>
        /// The site's latest posted posts that aren't among those displayed (may be null), at
        /// most number of them.
        /// </summary>
        public IList<BlogPost> RetrieveLatest(string siteName, int number, IList<BlogPost> displayed)
        {
            IEnumerable<BlogPost> posts = RetrievePostedForSite(siteName);
            if (displayed != null)
            {
                HashSet<Guid> shown = new HashSet<Guid>(displayed.Select(post => post.BlogPostID));
                posts = posts.Where(post => !shown.Contains(post.BlogPostID));
            }
            return limitTo(posts, Math.Max(number, 0));
        }

        /// <summary>
        /// How many posts the site posted each month: year, then month, to the count; newest
        /// first.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> GetStats(string siteName)
        {
            var stats = new Dictionary<int, Dictionary<int, int>>();
            foreach (BlogPost post in RetrievePostedForSite(siteName))
            {
                DateTime date = post.PostDate.Value;
                Dictionary<int, int> months;
                if (!stats.TryGetValue(date.Year, out months))
                    stats.Add(date.Year, months = new Dictionary<int, int>());
                int count;
                months.TryGetValue(date.Month, out count);
                months[date.Month] = count + 1;
            }
            return stats;
        }

        /// <summary>
        /// Stores a comment on the post: a member's under the member's name and e-mail, a
        /// visitor's under the name and e-mail given. With subscribe the writer (a member, or a
        /// visitor who gave an e-mail) observes the post's comments from now on; a member who
        /// doesn't subscribe stops observing them.
        /// </summary>
        public BlogPostFeedback SubmitFeedbackForBlogPost(BlogPost blogPost, string comments, User user, string name, string email, string website, bool subscribe)
        {
            if (blogPost == null) throw new ArgumentNullException("blogPost", "blogPost can't be null");

            BlogPostFeedback feedback = ObjectSpace.GetObject<BlogPostFeedback>();
            feedback.BlogPostID = blogPost.BlogPostID;
            feedback.SiteName = blogPost.SiteName;
            feedback.SetWriter(user, name, email, website, comments);
            BlogPostFeedbackManager.Instance.Save(feedback);
            ObserverManager.Instance.ObserveAfterComment(blogPost.BlogPostID, NewFeedbackEvent, user, email, subscribe);
            return feedback;
        }

        private static IList<BlogPost> limitTo(IEnumerable<BlogPost> posts, int? limit)
        {
            return (limit.HasValue ? posts.Take(limit.Value) : posts).ToList();
        }
    }
}
