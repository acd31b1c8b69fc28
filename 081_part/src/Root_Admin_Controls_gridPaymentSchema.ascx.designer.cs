public partial class Root_Admin_Controls_gridPaymentSchema {
    
    /// <summary>
    /// GridView1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::MediaLibrarianWeb.CustomWebControls.GridViewEx GridView1;
}
