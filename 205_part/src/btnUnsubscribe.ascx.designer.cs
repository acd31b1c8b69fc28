public partial class Controls_Subscriptions_btnUnsubscribe
{
    protected global::System.Web.UI.WebControls.HyperLink imgUnsubscribe;
}
