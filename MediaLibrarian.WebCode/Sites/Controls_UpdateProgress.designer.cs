public partial class Controls_UpdateProgress
{
    protected global::System.Web.UI.UpdateProgress UpdateProgress1;
}
