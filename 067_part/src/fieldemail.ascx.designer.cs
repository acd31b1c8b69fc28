public partial class Controls_Form_FormFields_fieldEmail
{

    /// <summary>
    /// Email1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::UserControls.Controls_txtEmail Email1;
}
