public partial class Controls_Membership_viewUser
{
    protected global::System.Web.UI.WebControls.Literal litUserName;
    protected global::System.Web.UI.WebControls.PlaceHolder phEmail;
    protected global::System.Web.UI.WebControls.Literal litEmail;
    protected global::System.Web.UI.WebControls.PlaceHolder phFirstName;
    protected global::System.Web.UI.WebControls.Literal litFirstName;
    protected global::System.Web.UI.WebControls.PlaceHolder phLastName;
    protected global::System.Web.UI.WebControls.Literal litLastName;
    protected global::System.Web.UI.WebControls.PlaceHolder phGender;
    protected global::System.Web.UI.WebControls.Literal litGender;
    protected global::System.Web.UI.WebControls.PlaceHolder phMaritalStatus;
    protected global::System.Web.UI.WebControls.Literal litMaritalStatus;
    protected global::System.Web.UI.WebControls.PlaceHolder phCity;
    protected global::System.Web.UI.WebControls.Literal litCity;
    protected global::System.Web.UI.WebControls.PlaceHolder phCountry;
    protected global::System.Web.UI.WebControls.Literal litCountry;
    protected global::System.Web.UI.WebControls.Literal litLastActivity;
    protected global::System.Web.UI.WebControls.Literal litNumberOfComments;
    protected global::System.Web.UI.WebControls.Literal litNumberOfRatings;
    protected global::System.Web.UI.WebControls.PlaceHolder phAboutMe;
    protected global::System.Web.UI.WebControls.Literal litAboutMe;
    protected global::Controls_Membership_profilePicture profilePicture1;
}
