public partial class Root_Create
{
    protected System.Web.UI.WebControls.PlaceHolder phLeft;
    protected System.Web.UI.WebControls.PlaceHolder phTop;
    protected System.Web.UI.WebControls.PlaceHolder phRight;
    protected System.Web.UI.WebControls.PlaceHolder phBottom;
}
