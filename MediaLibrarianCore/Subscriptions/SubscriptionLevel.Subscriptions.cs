using System;
using System.Collections.Generic;

namespace MediaLibrarianCore
{
    public partial class SubscriptionLevel
    {
        private IList<PaymentSchema> _paymentSchemaList;

        /// <summary>
        /// Whether the level gives every feature, whatever its Include* flags say.
        /// </summary>
        public bool GivesAccessToAll { get; set; }

        /// <summary>
        /// The most media a site of the level may hold; null for no limit.
        /// </summary>
        public int? NumberOfMedia { get; set; }

        /// <summary>
        /// The storage a site of the level may use, in MB; null for no limit.
        /// </summary>
        public int? QuotaInMB { get; set; }

        /// <summary>
        /// The position of the level among the others offered on the web.
        /// </summary>
        public int? WebOrder { get; set; }

        public bool IncludeVideos { get; set; }

        public bool IncludeAudio { get; set; }

        public bool IncludeBlog { get; set; }

        public bool IncludeForms { get; set; }

        public bool IncludeUsers { get; set; }

        /// <summary>
        /// The payment schemas a site can subscribe to the level with; loaded on first use and
        /// stored when the level is saved.
        /// </summary>
        public IList<PaymentSchema> PaymentSchemaList
        {
            get
            {
                if (_paymentSchemaList == null)
                    _paymentSchemaList = SubscriptionLevelManager.Instance.RetrievePaymentSchemas(SubscriptionLevelID);
                return _paymentSchemaList;
            }
        }

        internal bool IsPaymentSchemaListLoaded
        {
            get { return _paymentSchemaList != null; }
        }
    }

    /// <summary>
    /// Links a subscription level to one of its payment schemas.
    /// </summary>
    public class SubscriptionLevelPaymentSchema
    {
        public Guid SubscriptionLevelPaymentSchemaID { get; set; }

        public string SubscriptionLevelID { get; set; }

        public Guid PaymentSchemaID { get; set; }
    }
}
