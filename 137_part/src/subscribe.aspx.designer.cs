public partial class Subscribe
{
    protected global::UserControls.Controls_InlineMessage InlineMessage1;

    protected global::System.Web.UI.WebControls.PlaceHolder phUpgrade;

    protected global::System.Web.UI.WebControls.Localize litUpgrade;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLimitation;

    protected global::System.Web.UI.WebControls.Literal litContent;
}
