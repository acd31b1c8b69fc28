using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MediaLibrarianCore.Helpers;
using Wilson.ORMapper;

namespace MediaLibrarianCore
{
    public sealed partial class SiteManager
    {
        /// <summary>
        /// Takes the subscription level and its end date from the site and saves it.
        /// </summary>
        public void RemoveSubscriptionLevel(Site site)
        {
            if (site == null) throw new ArgumentNullException("site", "site can't be null");
            site.SubscriptionLevelID = null;
            site.SubscriptionEnds = null;
            Save(site);
        }
    }

    public sealed partial class SubscriptionLevelManager
    {
        /// <summary>
        /// Saves the level and, when its payment schemas were loaded, replaces its stored links to
        /// them, in one transaction.
        /// </summary>
        public override void Save(SubscriptionLevel instance, bool persistChanges)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            if (!persistChanges || !instance.IsPaymentSchemaListLoaded)
            {
                base.Save(instance, persistChanges);
                return;
            }
            base.Save(instance, false);
            var changes = new ArrayList { instance };
            foreach (SubscriptionLevelPaymentSchema link in retrieveLinks(instance.SubscriptionLevelID))
            {
                ObjectSpace.MarkForDeletion(link);
                changes.Add(link);
            }
            foreach (PaymentSchema paymentSchema in instance.PaymentSchemaList)
            {
                SubscriptionLevelPaymentSchema link = ObjectSpace.GetObject<SubscriptionLevelPaymentSchema>();
                link.SubscriptionLevelID = instance.SubscriptionLevelID;
                link.PaymentSchemaID = paymentSchema.PaymentSchemaID;
                changes.Add(link);
            }
            ObjectSpace.PersistChanges(changes);
        }

        /// <summary>
        /// The stored payment schemas of the level, in the order they were linked.
        /// </summary>
        internal IList<PaymentSchema> RetrievePaymentSchemas(string subscriptionLevelID)
        {
            var result = new List<PaymentSchema>();
            if (String.IsNullOrEmpty(subscriptionLevelID))
                return result;
            foreach (SubscriptionLevelPaymentSchema link in retrieveLinks(subscriptionLevelID))
            {
                PaymentSchema paymentSchema = PaymentSchemaManager.Instance.Retrieve(link.PaymentSchemaID);
                if (paymentSchema != null)
                    result.Add(paymentSchema);
            }
            return result;
        }

        private Collection<SubscriptionLevelPaymentSchema> retrieveLinks(string subscriptionLevelID)
        {
            return ObjectSpace.GetCollection<SubscriptionLevelPaymentSchema>("SubscriptionLevelID = @p0", "rowid", 0, 0, subscriptionLevelID);
        }

        /// <summary>
        /// The id of a new level named so: the letters and digits of the name.
        /// </summary>
        public string GenerateSubscriptionLevelID(string name)
        {
            if (String.IsNullOrEmpty(name)) throw new ArgumentNullException("name", "name can't be null");
            string id = Regex.Replace(name, "[^A-Za-z0-9]", String.Empty);
            if (id.Length == 0)
                throw new ArgumentException(String.Format("'{0}' holds no letter or digit to make an id of.", name), "name");
            return id;
        }

        /// <summary>
        /// Makes the level the one free level: it is marked free and the others not.
        /// </summary>
        public void MarkAsFree(SubscriptionLevel subscriptionLevel)
        {
            if (subscriptionLevel == null) throw new ArgumentNullException("subscriptionLevel", "subscriptionLevel can't be null");
            var changes = new ArrayList();
            foreach (SubscriptionLevel level in Query("IsFree = 1 AND SubscriptionLevelID <> @p0", null, subscriptionLevel.SubscriptionLevelID))
            {
                level.IsFree = false;
                changes.Add(level);
            }
            subscriptionLevel.IsFree = true;
            base.Save(subscriptionLevel, false);
            changes.Add(subscriptionLevel);
            ObjectSpace.PersistChanges(changes);
        }

        /// <summary>
        /// The levels that aren't retired, by their web order (those without one last), then name.
        /// </summary>
        public Collection<SubscriptionLevel> RetrieveLevelsOffered()
        {
            return RetrieveQuery("IsRetired = 0", "WebOrder IS NULL, WebOrder, Name");
        }
    }

    /// <summary>
    /// The payment schemas subscriptions are paid with.
    /// </summary>
    public sealed class PaymentSchemaManager : ORMapperBasedManager<PaymentSchema, Guid>
    {
        private static readonly object _syncLock = new object();
        private static PaymentSchemaManager _instance;

        private PaymentSchemaManager()
        {
        }

        public static PaymentSchemaManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new PaymentSchemaManager();
                return _instance;
            }
        }

        /// <summary>
        /// The price and billing period of the schema as shown to subscribers, e.g. "9.99 USD / 1 Month".
        /// </summary>
        public string GetPriceAndPeriodString(PaymentSchema paymentSchema)
        {
            if (paymentSchema == null) throw new ArgumentNullException("paymentSchema", "paymentSchema can't be null");
            return String.Format(TH.Translate("PaymentSchemaManager", "Text_PriceAndPeriod"), paymentSchema.PricePerPeriod.ToString("F2", CultureInfo.InvariantCulture),
                paymentSchema.Currency, paymentSchema.Period, EnumHelper.GetDescription(paymentSchema.PeriodUnit));
        }

        /// <summary>
        /// The price and period of the schema that costs least a day (a month taken as 30 days, a
        /// year as 365); empty when there is none.
        /// </summary>
        public string GetLeastExpensivePriceAndPeriodString()
        {
            PaymentSchema cheapest = RetrieveAll().Where(paymentSchema => paymentSchema.Period > 0)
                .OrderBy(paymentSchema => paymentSchema.PricePerPeriod / (paymentSchema.Period * daysOf(paymentSchema.PeriodUnit)))
                .FirstOrDefault();
            return cheapest == null ? String.Empty : GetPriceAndPeriodString(cheapest);
        }

        private static int daysOf(PaymentPeriodUnit unit)
        {
            switch (unit)
            {
                case PaymentPeriodUnit.W:
                    return 7;
                case PaymentPeriodUnit.M:
                    return 30;
                case PaymentPeriodUnit.Y:
                    return 365;
                default:
                    return 1;
            }
        }
    }

    /// <summary>
    /// The customers who pay subscriptions.
    /// </summary>
    public sealed class CustomerManager : ORMapperBasedManager<Customer, string>
    {
        private static readonly object _syncLock = new object();
        private static CustomerManager _instance;

        private CustomerManager()
        {
        }

        public static CustomerManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new CustomerManager();
                return _instance;
            }
        }

        /// <summary>
        /// Saves the customer and, when its sites were loaded, the links to the sites not yet
        /// linked, in one transaction.
        /// </summary>
        public override void Save(Customer instance, bool persistChanges)
        {
            if (instance == null) throw new ArgumentNullException("instance", "instance can't be null");
            if (!persistChanges || !instance.IsSiteListLoaded)
            {
                base.Save(instance, persistChanges);
                return;
            }
            base.Save(instance, false);
            var changes = new ArrayList { instance };
            var linked = new HashSet<string>(retrieveLinks(instance.CustomerID).Select(link => link.SiteName), StringComparer.OrdinalIgnoreCase);
            foreach (Site site in instance.SiteList)
            {
                if (!linked.Add(site.SiteName))
                    continue;
                CustomerSite link = ObjectSpace.GetObject<CustomerSite>();
                link.CustomerID = instance.CustomerID;
                link.SiteName = site.SiteName;
                changes.Add(link);
            }
            ObjectSpace.PersistChanges(changes);
        }

        internal IList<Site> RetrieveSites(string customerID)
        {
            var result = new List<Site>();
            if (String.IsNullOrEmpty(customerID))
                return result;
            foreach (CustomerSite link in retrieveLinks(customerID))
            {
                Site site = SiteManager.Instance.Retrieve(link.SiteName);
                if (site != null)
                    result.Add(site);
            }
            return result;
        }

        private Collection<CustomerSite> retrieveLinks(string customerID)
        {
            return ObjectSpace.GetCollection<CustomerSite>("CustomerID = @p0", "rowid", 0, 0, customerID);
        }

        /// <summary>
        /// A new customer id (13 capitals and digits, like PayPal's payer ids) no customer has.
        /// </summary>
        public string GenerateCustomerID()
        {
            string id;
            do
            {
                id = TextHelper.GenerateRandomString(13).ToUpperInvariant();
            }
            while (Retrieve(id) != null);
            return id;
        }
    }

    /// <summary>
    /// The subscription transactions PayPal notified.
    /// </summary>
    public sealed class SubscriptionTransactionManager : ORMapperBasedManager<SubscriptionTransaction, string>
    {
        private static readonly object _syncLock = new object();
        private static SubscriptionTransactionManager _instance;

        private SubscriptionTransactionManager()
        {
        }

        public static SubscriptionTransactionManager Instance
        {
            get
            {
                if (_instance == null)
                    lock (_syncLock)
                        if (_instance == null)
                            _instance = new SubscriptionTransactionManager();
                return _instance;
            }
        }

        /// <summary>
        /// The number of transactions of the site.
        /// </summary>
        public int GetNumberSubscriptionTransactions(string siteName)
        {
            if (siteName == null) throw new ArgumentNullException("siteName", "siteName can't be null");
            return Query("SiteName = @p0", null, siteName).Count;
        }

        /// <summary>
        /// One page of the transactions matching the where clause (all for null), newest payment
        /// first unless sorted otherwise; the total is kept for GetTotalCount.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public Collection<SubscriptionTransaction> RetrieveTransactions(string whereClause, string sortExpression, int maximumRows, int startRowIndex)
        {
            return RetrievePageForObjectDataSource(whereClause, String.IsNullOrEmpty(sortExpression) ? "PaymentDate DESC, StartOrCancelDate DESC" : sortExpression, maximumRows, startRowIndex);
        }
    }
}
