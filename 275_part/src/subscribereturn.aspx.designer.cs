public partial class SubscribeReturn
{
    protected global::System.Web.UI.WebControls.Literal litContent;
}
