#pragma warning disable 1591

/// <summary>
///Controls_headerInfo class.
///</summary>
///<remarks>
///Auto-generated class.
///</remarks>
public partial class Controls_headerInfo {
    
    /// <summary>
    /// txtHeaderText control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Controls_txtHtmlSimple txtHeaderText;
    
    /// <summary>
    /// cvHeaderText control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.CustomValidator cvHeaderText;
    
    /// <summary>
    /// imgHeader control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Image imgHeader;
    
    /// <summary>
    /// PreviewImage1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Controls_previewImage PreviewImage1;
    
    /// <summary>
    /// btnRemoveImage control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.LinkButton btnRemoveImage;
    
    /// <summary>
    /// UploadSingleImageWithResize1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::UserControls.UploadSingleImageWithResize UploadSingleImageWithResize1;
    
    /// <summary>
    /// Tabs1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::AjaxControlToolkit.TabContainer Tabs1;
}

#pragma warning restore 1591
