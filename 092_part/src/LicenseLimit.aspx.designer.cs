public partial class Root_License_LicenseLimit
{
    protected System.Web.UI.WebControls.PlaceHolder phRejectionReason;
    protected System.Web.UI.WebControls.Literal litExplanation;
}
