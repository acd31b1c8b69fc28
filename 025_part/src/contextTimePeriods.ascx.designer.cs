public partial class Controls_contextTimePeriods
{
    protected System.Web.UI.WebControls.Repeater rptTimePeriods;
}
