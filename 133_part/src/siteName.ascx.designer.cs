#pragma warning disable 1591

/// <summary>
/// Controls_siteName class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Controls_siteName {

    /// <summary>
    /// txtSiteName1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected Controls_txtSiteName txtSiteName1;
    
    /// <summary>
    /// panelPickAddress control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelPickAddress;
    
    /// <summary>
    /// labSiteName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label labSiteName;
    
    /// <summary>
    /// panelAddress control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelAddress;
}
#pragma warning restore 1591
