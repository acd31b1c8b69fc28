public partial class Approve
{
    protected global::System.Web.UI.WebControls.MultiView MultiView1;
    protected global::System.Web.UI.WebControls.View viewNoUser;
    protected global::System.Web.UI.WebControls.View viewAlreadyApproved;
    protected global::System.Web.UI.WebControls.View viewNotAuthorized;
    protected global::System.Web.UI.WebControls.View viewApproved;
    protected global::System.Web.UI.WebControls.Literal litUser;
    protected global::System.Web.UI.WebControls.Literal litEmail;
    protected global::System.Web.UI.WebControls.Literal litGender;
    protected global::UserControls.Controls_litCountry litCountry;
}
