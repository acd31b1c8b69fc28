using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A picture, audio or video file of a site's media library.
    /// </summary>
    public partial class Media
    {
        [DataObjectField(true)]
        public Guid MediaID { get; set; }

        public string SiteName { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The app-relative path of the media file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// The position of the media among its category's.
        /// </summary>
        public int Order { get; set; }
    }

    /// <summary>
    /// A category of a site's media library.
    /// </summary>
    public partial class MediaCategory
    {
        [DataObjectField(true)]
        public Guid MediaCategoryID { get; set; }

        public string SiteName { get; set; }
    }

    /// <summary>
    /// A post of a site's blog.
    /// </summary>
    public partial class BlogPost
    {
        [DataObjectField(true)]
        public Guid BlogPostID { get; set; }

        public string SiteName { get; set; }
    }

    /// <summary>
    /// A classified ad of a site.
    /// </summary>
    public partial class Classified
    {
        [DataObjectField(true)]
        public Guid ClassifiedID { get; set; }

        public string SiteName { get; set; }
    }

    /// <summary>
    /// A form of a site.
    /// </summary>
    public partial class Form
    {
        [DataObjectField(true)]
        public Guid FormID { get; set; }

        public string SiteName { get; set; }
    }

    /// <summary>
    /// An entry of the portal's event log.
    /// </summary>
    public partial class EventLog
    {
        [DataObjectField(true)]
        public Guid EventLogID { get; set; }

        public DateTime Created { get; set; }

        public string Source { get; set; }

        public EventLogType Type { get; set; }

        public string Event { get; set; }

        public string UserName { get; set; }

        public string Description { get; set; }
    }

    public enum EventLogType
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        Exception = 3
    }
}
