public partial class _template_Footer
{
    protected System.Web.UI.WebControls.Literal litYear;
    protected System.Web.UI.WebControls.Literal litAuthor;
    protected System.Web.UI.WebControls.Literal litFooter;
}
