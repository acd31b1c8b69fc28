#pragma warning disable 1591

/// <summary>
/// _template_Root_1Column class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class _template_Root_1Column : BaseRootMasterPage {
    
    /// <summary>
    /// litMetaTags control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Literal litMetaTags;
    
    /// <summary>
    /// ToolsMenu1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected Controls_ToolsMenu ToolsMenu1;
    
    /// <summary>
    /// hlLogo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.HyperLink hlLogo;
    
    /// <summary>
    /// litSubTitle control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Literal litSubTitle;
    
    /// <summary>
    /// TabStrip1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected Controls_TabStrip TabStrip1;
    
    /// <summary>
    /// SubTabs1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected _template_Root_SubTabs SubTabs1;
    
    /// <summary>
    /// cphMain control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.ContentPlaceHolder cphMain;
    
    /// <summary>
    /// RootLevelLinks1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected Controls_RootLevelLinks RootLevelLinks1;
    
    /// <summary>
    /// form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::zalnoRo.WebControls.CustomForm form1;
    
    /// <summary>
    /// Profile property.
    /// </summary>
    protected ProfileCommon Profile {
        // The cast assumes the profile provider for this application yields a ProfileCommon
        // instance; any other profile type makes this getter throw an InvalidCastException.
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// ApplicationInstance property.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance {
        // The cast assumes the running application object is the site's global_asax class; another
        // application type makes this getter throw an InvalidCastException.
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
