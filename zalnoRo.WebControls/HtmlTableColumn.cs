using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// One &lt;col&gt; element of an HtmlTableWithColumns; its Attributes and Style (class, width ...)
    /// apply to the whole column.
    /// </summary>
    public class HtmlTableColumn : HtmlControl {

        public HtmlTableColumn() : base("col") {
        }

        /// <summary>Renders the empty element &lt;col ... /&gt;.</summary>
        protected override void Render(HtmlTextWriter writer) {
            writer.WriteBeginTag(TagName);
            RenderAttributes(writer);
            writer.Write(HtmlTextWriter.SelfClosingTagEnd);
        }
    }
}
