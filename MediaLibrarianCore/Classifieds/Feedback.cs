using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// What every comment (on a media, blog post or classified ad) tells of its writer.
    /// </summary>
    public abstract class Feedback
    {
        /// <summary>
        /// The member who wrote it; null for a visitor.
        /// </summary>
        public Guid? MembershipID { get; set; }

        /// <summary>
        /// The member's user name, or the name a visitor gave.
        /// </summary>
        public string Name { get; set; }

        public string Email { get; set; }

        public string Website { get; set; }

        /// <summary>
        /// The comment, HTML-encoded.
        /// </summary>
        public string Comments { get; set; }

        public DateTime CreatedTime { get; set; }
    }

    /// <summary>
    /// A comment on a blog post.
    /// </summary>
    public class BlogPostFeedback : Feedback
    {
        [DataObjectField(true)]
        public Guid BlogPostFeedbackID { get; set; }

        public Guid BlogPostID { get; set; }
    }
}
