public partial class Controls_manageFunFacts
{
    protected System.Web.UI.WebControls.Panel panelInsertButton;
    protected System.Web.UI.WebControls.Button btnInsert;
    protected System.Web.UI.WebControls.Panel panelInsertFunFact;
    protected System.Web.UI.WebControls.TextBox txtDateTime;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected AjaxControlToolkit.PopupControlExtender PopEx;
    protected System.Web.UI.WebControls.DataList DataList1;
    protected Controls_emptyContent EmptyContent1;
    protected System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
}
