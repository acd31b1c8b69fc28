public partial class Root_TOS
{
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected System.Web.UI.WebControls.Literal litContent;
}
