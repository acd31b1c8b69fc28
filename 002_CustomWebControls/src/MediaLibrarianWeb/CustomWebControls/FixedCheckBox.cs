/*
 * A CheckBox whose caption can be kept on the same line as the box: when FixLabelRendering is true
 * at initialization, OnInit adds inline display and a float of none to the label's style.
 */
namespace MediaLibrarianWeb.CustomWebControls {
    using System;    
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.Services;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using MediaLibrarianCore;
    using MediaLibrarianCore.Helpers;
    
    
    public class FixedCheckBox : CheckBox
    {
        private bool _fixLabelRendering;

        public bool FixLabelRendering
        {
            get { return _fixLabelRendering; }
            set { _fixLabelRendering = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The flag is read only here, during OnInit, so setting it after initialization leaves
            // the label style unchanged; set it in markup or earlier.
            if (this.FixLabelRendering)
            {
                // Inline display keeps the caption beside the box instead of wrapping onto a new
                // line, and float none cancels any float applied to the label.
                this.LabelAttributes.CssStyle.Add(HtmlTextWriterStyle.Display, "inline");// 去掉Checkbox文字换行问题
                this.LabelAttributes.CssStyle.Add("float", "none");
            }
        }
    }
}
