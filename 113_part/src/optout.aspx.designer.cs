public partial class OptOut
{
    protected global::System.Web.UI.WebControls.Literal litHeader;
    protected global::System.Web.UI.WebControls.MultiView MultiView1;
    protected global::System.Web.UI.WebControls.Literal litUser;
    protected global::System.Web.UI.WebControls.Literal litEmail;
    protected global::System.Web.UI.WebControls.PlaceHolder phOptOut;
}
