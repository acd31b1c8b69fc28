using System.Web.UI.WebControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Text box used by the portal's forms in place of the standard TextBox; it keeps the whole
    /// TextBox behaviour (Text, TextMode, Rows, Columns, ValidationGroup ...).
    /// </summary>
    public class TextBoxPlus : TextBox {
    }
}
