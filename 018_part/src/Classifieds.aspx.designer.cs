public partial class Root_Classifieds
{
    protected System.Web.UI.WebControls.PlaceHolder phLeft;
    protected System.Web.UI.WebControls.PlaceHolder phTop;
    protected System.Web.UI.WebControls.PlaceHolder phBottom;
}
