public partial class Admin_SEO
{
    protected UserControls.Controls_InlineMessage labMessage;
    protected Controls_editMetaTags EditMetaTags1;
}
