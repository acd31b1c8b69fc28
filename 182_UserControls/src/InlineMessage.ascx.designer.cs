namespace UserControls
{
    public partial class Controls_InlineMessage
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl panelMessage;
        protected System.Web.UI.WebControls.Label labMessage;
    }
}
