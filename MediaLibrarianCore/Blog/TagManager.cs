using System;
using System.Collections.Generic;
using System.Linq;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The tags of the blog posts: written as one string separated by commas, and counted.
    /// </summary>
    public sealed class TagManager
    {
        public const string Separator = ", ";

        private static readonly object _syncLock = new object();
        private static TagManager _instance;

        private TagManager()
        {
        }

        public static TagManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new TagManager();
                return _instance;
            }
        }

        /// <summary>
        /// The tags as one string, e.g. "travel, food".
        /// </summary>
        public string GetString(IList<string> tags)
        {
            if (tags == null) throw new ArgumentNullException("tags", "tags can't be null");
            return String.Join(Separator, tags.ToArray());
        }

        /// <summary>
        /// Adds the tags of a string separated by commas to the list, trimmed; empty ones and
        /// those the list already holds (in any case) are skipped.
        /// </summary>
        public void AddTagsFromString(IList<string> tags, string text)
        {
            if (tags == null) throw new ArgumentNullException("tags", "tags can't be null");
            if (String.IsNullOrEmpty(text))
                return;
            foreach (string part in text.Split(','))
            {
                string tag = part.Trim();
                if (tag.Length > 0 && !tags.Contains(tag, StringComparer.OrdinalIgnoreCase))
                    tags.Add(tag);
            }
        }

        /// <summary>
        /// How many of the site's posted posts carry each tag, by tag (in any case) in
        /// alphabetical order.
        /// </summary>
        public SortedDictionary<string, int> GetUsageForBlog(string siteName)
        {
            var usage = new SortedDictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            foreach (BlogPost post in BlogPostManager.Instance.RetrievePostedForSite(siteName))
                foreach (string tag in post.TagList)
                {
                    int count;
                    usage.TryGetValue(tag, out count);
                    usage[tag] = count + 1;
                }
            return usage;
        }
    }
}
