using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// HtmlTable that also renders a &lt;col&gt; element for each of its Columns, ahead of the rows.
    /// Like rows added in code, columns added in code are not kept across postbacks.
    /// </summary>
    public class HtmlTableWithColumns : HtmlTable {

        private Collection<HtmlTableColumn> _columns;

        /// <summary>Columns rendered as &lt;col&gt; elements, in order.</summary>
        [Browsable(false)]
        public Collection<HtmlTableColumn> Columns {
            get {
                if (_columns == null)
                    _columns = new Collection<HtmlTableColumn>();
                return _columns;
            }
        }

        protected override void RenderChildren(HtmlTextWriter writer) {
            if (_columns != null) {
                foreach (HtmlTableColumn column in _columns)
                    column.RenderControl(writer);
            }
            base.RenderChildren(writer);
        }
    }
}
