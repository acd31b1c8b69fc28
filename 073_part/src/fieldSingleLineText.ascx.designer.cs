using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// The Controls_Form_FormFields_fieldSingleLineText class.
/// </summary>
/// <seealso cref="FormFieldBoundUserControl" />
public partial class Controls_Form_FormFields_fieldSingleLineText : FormFieldBoundUserControl
{

    /// <summary>
     /// Gets a reference to the txtLine control.
    /// </summary>
    /// <value>
    /// The <see cref="zalnoRo.WebControls.TextBoxPlus" /> control.
    /// </value>
    protected global::zalnoRo.WebControls.TextBoxPlus txtLine;

    /// <summary>
     /// Gets a reference to the rfvLine control.
     /// </summary>
     /// <value>
     /// The <see cref="System.Web.UI.WebControls.RequiredFieldValidator" /> control.
     /// </value>
     protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvLine;

    /// <summary>
     /// Gets a reference to the revLine control.
     /// </summary>
     /// <value>
     /// The <see cref="System.Web.UI.WebControls.RegularExpressionValidator" /> control.
     /// </value>
     protected global::System.Web.UI.WebControls.RegularExpressionValidator revLine;

    /// <summary>
     /// Gets a strongly typed reference to the <see cref="T:Profile" /> property of the specified <see cref="T:System.Web.UI.Page" /> for the current request.
     /// </summary>
     /// <value>
     /// The strongly typed value of the <see cref="P:System.Web.HttpContext.Profile" /> property of the specified <see cref="T:System.Web.UI.Page" /> instance.
     /// </value>
    protected new ProfileCommon Profile
    {
        get
        {
            return ((ProfileCommon)((global::System.Web.HttpContext)(this.Context)).Profile);
        }
    }

        /// <summary>
     /// Gets the instance of the current Web application's class derived from the <see cref="T:System.Web.HttpApplication" /> class.
     /// </summary>
     /// <value>
     /// The instance of the current Web application's class derived from the <see cref="T:System.Web.HttpApplication" /> class.
     /// </value>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
