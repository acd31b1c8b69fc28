using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Server form that can leave out its own &lt;form&gt; tag, so that a page rendered into another
    /// page (or into a string) gives only the markup of its controls.
    /// </summary>
    public class CustomForm : HtmlForm {

        /// <summary>When true, only the form's children are rendered, without the &lt;form&gt; tag.</summary>
        [Category("Behavior"),
        Description("When true, only the form's children are rendered, without the <form> tag."),
        DefaultValue(false),
        ]
        public bool DoNotRenderFormTag {
            get {
                object o = ViewState["DoNotRenderFormTag"];
                return (o != null) && (bool)o;
            }
            set {
                ViewState["DoNotRenderFormTag"] = value;
            }
        }

        /// <summary>
        /// Renders the children through HtmlForm.RenderChildren, so the page still treats the
        /// controls as rendered inside a server form (hidden fields included), but writes no tag
        /// of its own when DoNotRenderFormTag is set.
        /// </summary>
        protected override void Render(HtmlTextWriter writer) {
            if (DoNotRenderFormTag) {
                RenderChildren(writer);
                return;
            }
            base.Render(writer);
        }
    }
}
