namespace MediaLibrarianCore
{
    /// <summary>
    /// The currencies PayPal takes; the names are the ISO codes PayPal reads (currency_code).
    /// </summary>
    public enum Currency
    {
        USD,
        EUR,
        GBP,
        CAD,
        AUD,
        CHF,
        CZK,
        DKK,
        HKD,
        HUF,
        ILS,
        JPY,
        MXN,
        NOK,
        NZD,
        PLN,
        SEK,
        SGD
    }

    /// <summary>
    /// The unit of a billing period; the names are the letters PayPal reads and writes (t3, period3).
    /// </summary>
    public enum PaymentPeriodUnit
    {
        [LocalizedDescription("PaymentPeriodUnit_D", "Day")]
        D,
        [LocalizedDescription("PaymentPeriodUnit_W", "Week")]
        W,
        [LocalizedDescription("PaymentPeriodUnit_M", "Month")]
        M,
        [LocalizedDescription("PaymentPeriodUnit_Y", "Year")]
        Y
    }

    /// <summary>
    /// How a payment schema is paid.
    /// </summary>
    public enum PaymentMethod
    {
        PayPal
    }

    /// <summary>
    /// The kinds of subscription notifications PayPal sends (txn_type).
    /// </summary>
    public enum SubscriptionTransactionType
    {
        subscr_signup,
        subscr_payment,
        subscr_cancel,
        subscr_eot,
        subscr_failed,
        subscr_modify
    }

    /// <summary>
    /// The status of a payment as PayPal reports it (payment_status).
    /// </summary>
    public enum PaymentStatus
    {
        Completed,
        Pending,
        Failed,
        Denied,
        Refunded,
        Reversed,
        Canceled_Reversal,
        Expired,
        Voided,
        Processed
    }

    /// <summary>
    /// Why PayPal holds a payment pending (pending_reason).
    /// </summary>
    public enum PaymentPendingReason
    {
        Address,
        Authorization,
        Echeck,
        Intl,
        Multi_Currency,
        Order,
        PaymentReview,
        Unilateral,
        Upgrade,
        Verify,
        Other
    }

    /// <summary>
    /// How the payer paid (payment_type).
    /// </summary>
    public enum PaymentType
    {
        Instant,
        Echeck
    }
}
