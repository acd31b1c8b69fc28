using System;
using System.ComponentModel;
using Wilson.ORMapper;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A subscription notification of PayPal (signup, payment, cancellation ...) as recorded for
    /// a site, keyed by PayPal's transaction id.
    /// </summary>
    public class SubscriptionTransaction
    {
        private SubscriptionTransaction()
        {
        }

        /// <summary>
        /// A transaction with the id; with startTracking it is tracked to be inserted at its save.
        /// </summary>
        public SubscriptionTransaction(string subscriptionTransactionID, bool startTracking)
        {
            if (subscriptionTransactionID == null) throw new ArgumentNullException("subscriptionTransactionID", "subscriptionTransactionID can't be null");
            SubscriptionTransactionID = subscriptionTransactionID;
            if (startTracking)
                DataManager.ObjectSpace.StartTracking(this, InitialState.Inserted);
        }

        [DataObjectField(true)]
        public string SubscriptionTransactionID { get; set; }

        public string SiteName { get; set; }

        public string CustomerID { get; set; }

        public string SubscriptionLevelID { get; set; }

        public SubscriptionTransactionType TransactionType { get; set; }

        /// <summary>
        /// When the subscription started or was cancelled.
        /// </summary>
        public DateTime? StartOrCancelDate { get; set; }

        /// <summary>
        /// The number of units of the billing period.
        /// </summary>
        public short? Period { get; set; }

        public PaymentPeriodUnit PeriodUnit { get; set; }

        /// <summary>
        /// The price per period of the payment schema subscribed with.
        /// </summary>
        public decimal? Amount { get; set; }

        public Currency Currency { get; set; }

        public bool IsRecurring { get; set; }

        public DateTime? PaymentDate { get; set; }

        public PaymentType? PaymentType { get; set; }

        public PaymentStatus? PaymentStatus { get; set; }

        public PaymentPendingReason? PaymentPendingReason { get; set; }

        public decimal? PaymentFee { get; set; }

        public decimal? PaymentGross { get; set; }

        public string PayPalSubscriptionID { get; set; }

        public Site SiteObject
        {
            get { return String.IsNullOrEmpty(SiteName) ? null : SiteManager.Instance.Retrieve(SiteName); }
            set { SiteName = value == null ? null : value.SiteName; }
        }

        public Customer CustomerObject
        {
            get { return String.IsNullOrEmpty(CustomerID) ? null : CustomerManager.Instance.Retrieve(CustomerID); }
            set { CustomerID = value == null ? null : value.CustomerID; }
        }

        public SubscriptionLevel SubscriptionLevelObject
        {
            get { return String.IsNullOrEmpty(SubscriptionLevelID) ? null : SubscriptionLevelManager.Instance.Retrieve(SubscriptionLevelID); }
            set { SubscriptionLevelID = value == null ? null : value.SubscriptionLevelID; }
        }

        /// <summary>
        /// The day the paid period ends: the payment (else start, else today's) date plus the
        /// billing period; one unit when the period isn't known.
        /// </summary>
        public DateTime GetRenewalDate()
        {
            DateTime from = PaymentDate ?? StartOrCancelDate ?? DateTime.Now;
            int period = Period.GetValueOrDefault(1);
            switch (PeriodUnit)
            {
                case PaymentPeriodUnit.D:
                    return from.AddDays(period);
                case PaymentPeriodUnit.W:
                    return from.AddDays(7 * period);
                case PaymentPeriodUnit.Y:
                    return from.AddYears(period);
                default:
                    return from.AddMonths(period);
            }
        }

        /// <summary>
        /// Copies the values the other transaction knows: its type, unit, currency and recurrence,
        /// and each other value that isn't null or empty (not its id, site, customer or level).
        /// </summary>
        public void CopyNonEmptyDataFrom(SubscriptionTransaction transaction)
        {
            if (transaction == null) throw new ArgumentNullException("transaction", "transaction can't be null");
            TransactionType = transaction.TransactionType;
            PeriodUnit = transaction.PeriodUnit;
            Currency = transaction.Currency;
            IsRecurring = transaction.IsRecurring;
            StartOrCancelDate = transaction.StartOrCancelDate ?? StartOrCancelDate;
            Period = transaction.Period ?? Period;
            Amount = transaction.Amount ?? Amount;
            PaymentDate = transaction.PaymentDate ?? PaymentDate;
            PaymentType = transaction.PaymentType ?? PaymentType;
            PaymentStatus = transaction.PaymentStatus ?? PaymentStatus;
            PaymentPendingReason = transaction.PaymentPendingReason ?? PaymentPendingReason;
            PaymentFee = transaction.PaymentFee ?? PaymentFee;
            PaymentGross = transaction.PaymentGross ?? PaymentGross;
            if (!String.IsNullOrEmpty(transaction.PayPalSubscriptionID))
                PayPalSubscriptionID = transaction.PayPalSubscriptionID;
        }
    }
}
