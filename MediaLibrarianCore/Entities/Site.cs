using System;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A member site of the portal, keyed by its name.
    /// </summary>
    public partial class Site
    {
        [DataObjectField(true)]
        public string SiteName { get; set; }

        public DateTime Created { get; set; }

        /// <summary>
        /// The site's skin (a folder of ~/_template); null for the default one.
        /// </summary>
        public string TemplateName { get; set; }

        public bool? IsDemo { get; set; }

        public bool? IsHidden { get; set; }

        /// <summary>
        /// Whether the site owner is shown the setup wizard.
        /// </summary>
        public bool? RunSetupSiteWizard { get; set; }

        /// <summary>
        /// The meta tags written into the site's pages.
        /// </summary>
        public string SeoMetaTags { get; set; }

        #region header

        public string HeaderTitle { get; set; }

        public string HeaderSubTitle { get; set; }

        public string HeaderShortInfo { get; set; }

        /// <summary>
        /// Whether the header shows HeaderImage instead of the text.
        /// </summary>
        public bool? HeaderIsImage { get; set; }

        public byte[] HeaderImage { get; set; }

        public string HeaderImageType { get; set; }

        #endregion

        #region subscription

        public string SubscriptionLevelID { get; set; }

        /// <summary>
        /// The last day of the paid subscription; null when it doesn't end.
        /// </summary>
        public DateTime? SubscriptionEnds { get; set; }

        /// <summary>
        /// A site with no limits needs no subscription.
        /// </summary>
        public bool? SubscriptionNoLimits { get; set; }

        public SubscriptionLevel SubscriptionLevelObject
        {
            get { return String.IsNullOrEmpty(SubscriptionLevelID) ? null : SubscriptionLevelManager.Instance.Retrieve(SubscriptionLevelID); }
            set { SubscriptionLevelID = value == null ? null : value.SubscriptionLevelID; }
        }

        /// <summary>
        /// Whether the site is still within the trial period that follows its creation.
        /// </summary>
        public bool IsOnSubscriptionTrailPeriod()
        {
            return Created.Date.AddDays(ConfigHelper.Subscriptions.TrialPeriodInDays) >= DateTime.Now.Date;
        }

        /// <summary>
        /// Whether the site may be used: it has no limits, or a level that isn't retired and
        /// whose paid period hasn't ended.
        /// </summary>
        public bool HasValidSubscription()
        {
            if (SubscriptionNoLimits.GetValueOrDefault(false))
                return true;
            SubscriptionLevel level = SubscriptionLevelObject;
            return level != null && !level.IsRetired && (SubscriptionEnds == null || SubscriptionEnds.Value.Date >= DateTime.Now.Date);
        }

        #endregion
    }

    /// <summary>
    /// A level of subscription sites can have.
    /// </summary>
    public partial class SubscriptionLevel
    {
        [DataObjectField(true)]
        public string SubscriptionLevelID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsRetired { get; set; }

        public bool? IsFree { get; set; }

        /// <summary>
        /// The level new sites get when they need one.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Whether the level's sites may put PayPal buttons into their pages.
        /// </summary>
        public bool? IncludePayPal { get; set; }

        public bool IsFreeOrDefault
        {
            get { return IsFree.GetValueOrDefault(false) || IsDefault; }
        }
    }
}
