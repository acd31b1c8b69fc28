#pragma warning disable 1591

/// <summary>
/// Controls_Canvas 的类。
/// </summary>
/// <remarks>
/// 自动生成的字段。
/// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
/// </remarks>
public partial class Controls_Canvas {
    
    /// <summary>
    /// litTitle 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Literal litTitle;
    
    /// <summary>
    /// panelFrame 控件。
    /// </summary>
    /// <remarks>
    /// 自动生成的字段。
    /// 若要进行修改，请将字段声明从设计器文件移动到代码隐藏文件。
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelFrame;
}
#pragma warning restore 1591
