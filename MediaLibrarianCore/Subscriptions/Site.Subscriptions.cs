using System;
using System.Linq;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public partial class Site
    {
        /// <summary>
        /// Whether the site's subscription is valid and has no end: no limits, or a level without
        /// an end date.
        /// </summary>
        public bool HasValidSubscriptionThatNeverEnds()
        {
            return HasValidSubscription() && (SubscriptionNoLimits.GetValueOrDefault(false) || SubscriptionEnds == null);
        }

        /// <summary>
        /// Whether the site has a valid subscription level and another level it can subscribe to
        /// is offered.
        /// </summary>
        public bool IsEligibleForExistingSubscriptionUpgrade()
        {
            if (SubscriptionNoLimits.GetValueOrDefault(false) || !HasValidSubscription())
                return false;
            return SubscriptionLevelManager.Instance.RetrieveLevelsOffered()
                .Any(level => level.SubscriptionLevelID != SubscriptionLevelID && !level.IsFreeOrDefault && level.PaymentSchemaList.Count > 0);
        }

        /// <summary>
        /// The days from today to the last day of the trial period; 0 on that day and after.
        /// </summary>
        public int NumberOfDaysRemainingForSubscriptionTrail()
        {
            return Math.Max(0, (Created.Date.AddDays(ConfigHelper.Subscriptions.TrialPeriodInDays) - DateTime.Now.Date).Days);
        }
    }
}
