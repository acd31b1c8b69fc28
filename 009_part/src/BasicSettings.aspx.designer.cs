public partial class Root_Admin_Subscriptions_BasicSettings
{
    protected Telerik.Web.UI.RadScriptManager ScriptManager1;
    protected System.Web.UI.WebControls.SiteMapPath SiteMapPath1;
    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected Widgets_PropertyEditors_cbTrueFalse cbEnabled;
    protected zalnoRo.WebControls.TextBoxPlus txtTrialPeriodInDays;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvTrialPeriodInDays;
    protected System.Web.UI.WebControls.RangeValidator rvTrialPeriodInDays;
    protected UserControls.Controls_txtEmail txtEmail1;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.WebControls.ImageButton imgExpandTexts;
    protected System.Web.UI.WebControls.Panel panelTextsHeader;
    protected System.Web.UI.WebControls.Literal litHowToSetIPN;
    protected System.Web.UI.WebControls.Panel panelTextsContent;
    protected AjaxControlToolkit.CollapsiblePanelExtender cpeTexts;
}
