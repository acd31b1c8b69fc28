/// <summary>
///Controls_slideshow control.
///</summary>
/// <remarks>
///Auto-generated field.
///To modify move field declaration from designer file to code-behind file.
///</remarks>
public partial class Controls_slideshow {
    
    /// <summary>
    ///imageTitle control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label imageTitle;
    
    /// <summary>
    ///Image1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Image Image1;
    
    /// <summary>
    ///prevButton control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button prevButton;
    
    /// <summary>
    ///playButton control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button playButton;
    
    /// <summary>
    ///nextButton control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button nextButton;
    
    /// <summary>
    ///slideshowextend1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::AjaxControlToolkit.SlideShowExtender slideshowextend1;
}
