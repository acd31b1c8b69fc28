using System.Web.UI.WebControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// The text of a menu tab. Tab titles can be typed by site administrators, so the text is
    /// written HTML-encoded.
    /// </summary>
    public class MenuLabel : Literal {

        public MenuLabel() {
            Mode = LiteralMode.Encode;
        }
    }
}
