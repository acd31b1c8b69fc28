public partial class Controls_Notifications_editNotification
{
    protected System.Web.UI.WebControls.Label labName;
    protected System.Web.UI.WebControls.RadioButtonList rbList;
    protected System.Web.UI.WebControls.HiddenField hfSerial;
    protected System.Web.UI.WebControls.HiddenField hfIsOutbound;
    protected System.Web.UI.WebControls.HiddenField hfRecipient;
    protected System.Web.UI.WebControls.PlaceHolder phName;
    protected Controls_editMessageTemplate EditMessageTemplate1;
    protected AjaxControlToolkit.ModalPopupExtender PopupExtender1;
}
