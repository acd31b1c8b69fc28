using System;
using System.Collections.Generic;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public partial class BlogPost : IComponent
    {
        private Site _siteObject;
        private List<string> _tagList;
        private string _tags;

        public string Title { get; set; }

        /// <summary>
        /// When the post is (or will be) posted; null while it is kept unpublished.
        /// </summary>
        public DateTime? PostDate { get; set; }

        /// <summary>
        /// The text of the post (HTML).
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The member who wrote it.
        /// </summary>
        public Guid? MembershipID { get; set; }

        /// <summary>
        /// The tags as stored: TagList written as one string.
        /// </summary>
        [DataObjectField(false)]
        protected string Tags
        {
            get { return _tagList == null ? _tags : TagManager.Instance.GetString(_tagList); }
            set
            {
                _tags = value;
                _tagList = null;
            }
        }

        /// <summary>
        /// The tags of the post; changes are stored when the post is saved.
        /// </summary>
        public List<string> TagList
        {
            get
            {
                if (_tagList == null)
                {
                    _tagList = new List<string>();
                    TagManager.Instance.AddTagsFromString(_tagList, _tags);
                }
                return _tagList;
            }
        }

        /// <summary>
        /// The comments on the post, oldest first.
        /// </summary>
        public IList<BlogPostFeedback> BlogPostFeedbackList
        {
            get { return BlogPostFeedbackManager.Instance.RetrieveForBlogPost(BlogPostID); }
        }

        /// <summary>
        /// The site of the post; setting it sets SiteName.
        /// </summary>
        public Site SiteObject
        {
            get
            {
                if (_siteObject == null && !String.IsNullOrEmpty(SiteName))
                    _siteObject = SiteManager.Instance.Retrieve(SiteName);
                return _siteObject;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "value can't be null");
                _siteObject = value;
                SiteName = value.SiteName;
            }
        }

        public string GetExternalURL(SiteHelper siteHelper)
        {
            if (siteHelper == null) throw new ArgumentNullException("siteHelper", "siteHelper can't be null");
            return String.Format(siteHelper.External_BlogPageWithParameter, BlogPostID);
        }
    }
}
