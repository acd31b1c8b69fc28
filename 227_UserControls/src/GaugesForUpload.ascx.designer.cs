namespace UserControls {
    
    
    public partial class GaugesForUpload {
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContainer;
        
        protected global::Controls_Subscriptions_gaugeMedia gaugeMedia1;
        
        protected global::Controls_Subscriptions_gaugeStorage gaugeStorage1;
    }
}
