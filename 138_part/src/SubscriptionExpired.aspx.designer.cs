public partial class SubscriptionExpired
{
    protected global::UserControls.Controls_InlineMessage InlineMessage1;

    protected global::System.Web.UI.WebControls.LinkButton btnSendMessage;

    protected global::System.Web.UI.WebControls.HyperLink hlFeedback;

    protected global::Telerik.Web.UI.RadWindow wndSendMessage;
}
