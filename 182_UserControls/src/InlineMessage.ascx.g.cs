namespace UserControls
{
    
    public partial class Controls_InlineMessage : MediaLibrarian.WebCode.InlineMessageUserControl
    {
        protected global::ProfileCommon Profile
        {
            get
            {
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        protected override System.Web.UI.WebControls.Label LabelMessageControl
        {
            get
            {
                return this.labMessage;
            }
        }
        
        protected override System.Web.UI.HtmlControls.HtmlGenericControl PanelMessageControl
        {
            get
            {
                return this.panelMessage;
            }
        }
    }
}
