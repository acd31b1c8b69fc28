public partial class Controls_Classifieds_listClassifiedsSimple
{
    protected System.Web.UI.WebControls.Repeater rptClassifieds;
}
