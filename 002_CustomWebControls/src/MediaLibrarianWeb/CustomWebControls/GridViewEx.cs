/*
 * Subclasses zalnoRo.WebControls.GridViewEx and, when constructed, fills its extra paging text and
 * the next and previous pager labels with strings returned by TH.Translate.
 */
namespace MediaLibrarianWeb.CustomWebControls {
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
    
    
    public class GridViewEx : zalnoRo.WebControls.GridViewEx
    {
        public GridViewEx() {
            // These are set in the constructor, so markup attributes or code that assign the same
            // properties later replace the translated values.
            base.ExtraPagingInfoText = TH.Translate("CustomWebControls","GridViewEx_ExtraPagingInfoText");
            this.PagerSettings.NextPageText = TH.Translate("CustomWebControls", "GridViewEx_NextPageText");
            this.PagerSettings.PreviousPageText = TH.Translate("CustomWebControls", "GridViewEx_PreviousPageText");
        }
    }
}
