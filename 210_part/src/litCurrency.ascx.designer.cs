public partial class Controls_litCurrency
{
    protected global::System.Web.UI.WebControls.Literal litCurrency;
}
