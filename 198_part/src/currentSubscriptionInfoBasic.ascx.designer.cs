public partial class Controls_Subscriptions_currentSubscriptionInfoBasic
{
    protected global::System.Web.UI.WebControls.Label labSubscriptionLevel;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liSubscriptionEnds;

    protected global::System.Web.UI.WebControls.Literal litSubscriptionEnds;
}
