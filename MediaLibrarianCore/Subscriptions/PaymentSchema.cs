using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A way to pay a subscription: a price per billing period, e.g. 9.99 USD every 1 month.
    /// </summary>
    public class PaymentSchema
    {
        [DataObjectField(true)]
        public Guid PaymentSchemaID { get; set; }

        /// <summary>
        /// The number of units of a billing period.
        /// </summary>
        public short Period { get; set; }

        public PaymentPeriodUnit PeriodUnit { get; set; }

        public decimal PricePerPeriod { get; set; }

        public Currency Currency { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Whether the payment repeats every period.
        /// </summary>
        public bool IsRecurring { get; set; }

        public PaymentMethod Method { get; set; }
    }
}
