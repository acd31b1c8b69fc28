using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    public enum PaymentPeriodUnit
    {
        Day = 0,
        Week = 1,
        Month = 2,
        Year = 3
    }

    public enum Currency
    {
        USD = 0,
        EUR = 1,
        GBP = 2,
        CAD = 3,
        AUD = 4
    }

    /// <summary>
    /// A price sites may pay for their subscription: PricePerPeriod for every Period PeriodUnits.
    /// </summary>
    public partial class PaymentSchema
    {
        [DataObjectField(true)]
        public Guid PaymentSchemaID { get; set; }

        public int Period { get; set; }

        public PaymentPeriodUnit PeriodUnit { get; set; }

        public decimal PricePerPeriod { get; set; }

        public Currency Currency { get; set; }

        /// <summary>
        /// The length of the period in days (a month as 30, a year as 365), to compare prices.
        /// </summary>
        public int PeriodInDays
        {
            get
            {
                switch (PeriodUnit)
                {
                    case PaymentPeriodUnit.Week: return Period * 7;
                    case PaymentPeriodUnit.Month: return Period * 30;
                    case PaymentPeriodUnit.Year: return Period * 365;
                    default: return Period;
                }
            }
        }
    }

    /// <summary>
    /// The prices of the subscriptions.
    /// </summary>
    public sealed partial class PaymentSchemaManager : ORMapperBasedManager<PaymentSchema, Guid>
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
        /// The price with the lowest cost a day and its period, e.g. "9.99 USD / 1 Month"; empty
        /// when there is no price.
        /// </summary>
        public string GetLeastExpensivePriceAndPeriodString()
        {
            PaymentSchema cheapest = RetrieveAll().Where(s => s.PeriodInDays > 0)
                                                  .OrderBy(s => s.PricePerPeriod / s.PeriodInDays).FirstOrDefault();
            if (cheapest == null)
                return String.Empty;
            return String.Format(CultureInfo.InvariantCulture, "{0:F2} {1} / {2} {3}", cheapest.PricePerPeriod, cheapest.Currency,
                                 cheapest.Period, EnumHelper.GetDescription(cheapest.PeriodUnit));
        }
    }
}
