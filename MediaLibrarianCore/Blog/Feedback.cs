using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A comment on an item of a site: a media, a blog post or a classified ad.
    /// </summary>
    public abstract partial class Feedback
    {
        public string SiteName { get; set; }

        /// <summary>
        /// The member who wrote it; null for a visitor.
        /// </summary>
        public Guid? MembershipID { get; set; }

        /// <summary>
        /// The writer's name: the member's user name or the name a visitor gave.
        /// </summary>
        public string Name { get; set; }

        public string Email { get; set; }

        public string Website { get; set; }

        /// <summary>
        /// The text of the comment (HTML-encoded).
        /// </summary>
        public string Comments { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// Fills in the comment, written now: a member's under the member's name and e-mail, a
        /// visitor's under the name and e-mail given.
        /// </summary>
        public void SetWriter(User user, string name, string email, string website, string comments)
        {
            MembershipID = user == null ? (Guid?)null : user.UserID;
            Name = user == null ? name : user.UserName;
            Email = user == null ? email : user.Email;
            Website = website;
            Comments = comments;
            Created = DateTime.Now;
        }

        /// <summary>
        /// The key of the item commented on.
        /// </summary>
        public abstract Guid ObjectOnFeedbackID { get; }
    }

    /// <summary>
    /// A comment on a blog post.
    /// </summary>
    public partial class BlogPostFeedback : Feedback
    {
        [DataObjectField(true)]
        public Guid BlogPostFeedbackID { get; set; }

        public Guid BlogPostID { get; set; }

        public override Guid ObjectOnFeedbackID
        {
            get { return BlogPostID; }
        }
    }

    public partial class MediaFeedback : Feedback
    {
        public Guid MediaID { get; set; }

        public override Guid ObjectOnFeedbackID
        {
            get { return MediaID; }
        }
    }

    /// <summary>
    /// A comment on a classified ad.
    /// </summary>
    public partial class ClassifiedFeedback : Feedback
    {
        [DataObjectField(true)]
        public Guid ClassifiedFeedbackID { get; set; }

        public Guid ClassifiedID { get; set; }

        public override Guid ObjectOnFeedbackID
        {
            get { return ClassifiedID; }
        }
    }

    /// <summary>
    /// The comments on the blog posts of the sites.
    /// </summary>
    public sealed partial class BlogPostFeedbackManager : ORMapperBasedManager<BlogPostFeedback, Guid>
    {
        private static readonly object _syncLock = new object();
        private static BlogPostFeedbackManager _instance;

        private BlogPostFeedbackManager()
        {
        }

        public static BlogPostFeedbackManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new BlogPostFeedbackManager();
                return _instance;
            }
        }

        /// <summary>
        /// The comments on the post, oldest first.
        /// </summary>
        public Collection<BlogPostFeedback> RetrieveForBlogPost(Guid blogPostID)
        {
            return Query("BlogPostID = @p0", "Created", blogPostID);
        }

        /// <summary>
        /// Deletes the comment with the key, if there is one.
        /// </summary>
        public void DeleteByKey(Guid blogPostFeedbackID)
        {
            BlogPostFeedback feedback = Retrieve(blogPostFeedbackID);
            if (feedback != null)
                Delete(feedback);
        }
    }

    /// <summary>
    /// The comments of every kind together.
    /// </summary>
    public sealed class FeedbackManager
    {
        private static readonly object _syncLock = new object();
        private static FeedbackManager _instance;

        private FeedbackManager()
        {
        }

        public static FeedbackManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new FeedbackManager();
                return _instance;
            }
        }

        /// <summary>
        /// The site's latest comments on its media, blog posts and classified ads, newest first,
        /// at most number of them.
        /// </summary>
        public List<Feedback> GetLatestCombinedFeedback(string siteName, int number)
        {
            if (number <= 0)
                return new List<Feedback>();
            return latest<MediaFeedback>(siteName, number)
                .Concat(latest<BlogPostFeedback>(siteName, number))
                .Concat(latest<ClassifiedFeedback>(siteName, number))
                .OrderByDescending(feedback => feedback.Created)
                .Take(number)
                .ToList();
        }

        private static IEnumerable<Feedback> latest<T>(string siteName, int number) where T : Feedback
        {
            return DataManager.ObjectSpace.GetCollection<T>("SiteName = @p0", "Created DESC", number, 0, siteName);
        }
    }
}
