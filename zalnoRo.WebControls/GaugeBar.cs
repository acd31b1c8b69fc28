using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace zalnoRo.WebControls {
    /// <summary>
    /// Horizontal gauge: a bar (sized by Width) whose filled part shows Value as a share of
    /// Maximum. Rendered as two plain div elements.
    /// </summary>
    public class GaugeBar : WebControl {

        /// <summary>CSS class of the inner div that shows the filled part.</summary>
        public const string FillCssClass = "gaugeBarFill";

        public GaugeBar() : base(HtmlTextWriterTag.Div) {
        }

        #region Editor properties

        /// <summary>Current value shown by the gauge.</summary>
        [Category("Appearance"),
        Description("Current value shown by the gauge."),
        DefaultValue(0f),
        ]
        public float Value {
            get {
                object o = ViewState["Value"];
                if (o != null)
                    return (float)o;
                return 0f;
            }
            set {
                ViewState["Value"] = value;
            }
        }

        /// <summary>Value at which the gauge is full.</summary>
        [Category("Appearance"),
        Description("Value at which the gauge is full."),
        DefaultValue(100f),
        ]
        public float Maximum {
            get {
                object o = ViewState["Maximum"];
                if (o != null)
                    return (float)o;
                return 100f;
            }
            set {
                ViewState["Maximum"] = value;
            }
        }

        #endregion

        /// <summary>
        /// Filled share of the bar in percent, from 0 to 100. A value above Maximum gives a full
        /// bar, a negative one an empty bar. With a Maximum of zero or less any positive value
        /// fills the bar (the limit is reached) and zero leaves it empty.
        /// </summary>
        private float getFilledPercent() {
            float maximum = Maximum;
            float value = Value;
            if (maximum <= 0f)
                return value > 0f ? 100f : 0f;

            float percent = value / maximum * 100f;
            if (float.IsNaN(percent) || percent < 0f)
                return 0f;
            return Math.Min(percent, 100f);
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            // The width is written with the invariant culture, so "42.5%" never becomes "42,5%".
            writer.AddAttribute(HtmlTextWriterAttribute.Class, FillCssClass);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width,
                getFilledPercent().ToString("0.##", CultureInfo.InvariantCulture) + "%");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.RenderEndTag();
        }
    }
}
