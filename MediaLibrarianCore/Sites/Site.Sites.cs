using System;

namespace MediaLibrarianCore
{
    public partial class Site
    {
        public Site()
        {
        }

        /// <summary>
        /// A new site; with initializeDefaults it is dated now.
        /// </summary>
        public Site(bool initializeDefaults)
        {
            if (initializeDefaults)
                Created = DateTime.Now;
        }

        /// <summary>
        /// Shown as the author of the site's pages.
        /// </summary>
        public string Author { get; set; }

        #region access

        /// <summary>
        /// Whether visitors see the site without logging in.
        /// </summary>
        public bool IsEntireSitePublic { get; set; }

        /// <summary>
        /// Whether visitors must register (and log in) to see the site's content.
        /// </summary>
        public bool? RequiresRegistration { get; set; }

        public bool RequiresRegistrationOrDefault
        {
            get { return RequiresRegistration.GetValueOrDefault(false); }
        }

        /// <summary>
        /// Whether only logged in members may comment.
        /// </summary>
        public bool? DisablePublicComments { get; set; }

        /// <summary>
        /// Whether a visitor must log in to see the site: it is private or asks for registration.
        /// </summary>
        public bool RequiresLogin()
        {
            return !IsEntireSitePublic || RequiresRegistrationOrDefault;
        }

        #endregion

        #region texts

        public string FooterText { get; set; }

        /// <summary>
        /// The main text of the home page (HTML).
        /// </summary>
        public string HomePagerTextMain { get; set; }

        /// <summary>
        /// The side text of the home page (HTML).
        /// </summary>
        public string HomePageTextSide { get; set; }

        /// <summary>
        /// The text of the login page (HTML).
        /// </summary>
        public string LoginPageText { get; set; }

        #endregion

        #region components

        /// <summary>
        /// Whether the fun facts are shown without their dates.
        /// </summary>
        public bool? FunFact_HideDates { get; set; }

        /// <summary>
        /// How many blog posts a page shows; null for the blog's default.
        /// </summary>
        public int? Blog_PostsPerPage { get; set; }

        /// <summary>
        /// Whether the blog lists its posts with a preview of their text.
        /// </summary>
        public bool? Blog_ShowPostPreviews { get; set; }

        #endregion
    }
}
