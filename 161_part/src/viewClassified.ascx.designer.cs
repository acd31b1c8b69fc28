public partial class Controls_Classifieds_viewClassified
{
    protected System.Web.UI.WebControls.Literal litTitle;
    protected System.Web.UI.WebControls.Literal litCategory;
    protected System.Web.UI.WebControls.Literal litLocation;
    protected System.Web.UI.WebControls.Literal litCreatedTime;
    protected System.Web.UI.HtmlControls.HtmlGenericControl liCompensation;
    protected System.Web.UI.WebControls.Literal litCompensation;
    protected Controls_Classifieds_listCustomFields listCustomFields1;
    protected System.Web.UI.WebControls.Literal litDescription;
    protected System.Web.UI.WebControls.PlaceHolder phComments;
    protected Controls_listComments ListComments1;
    protected System.Web.UI.WebControls.MultiView mvLeaveComments;
    protected Controls_comments txtFeedbackComments;
    protected System.Web.UI.WebControls.View viewMustBeLoggedIn;
}
