#pragma warning disable 1591

using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


/// <summary>
///Root_Admin_Controls_listConfigValues 的控制項。
///</summary>
/// <remarks>
///自動產生的欄位。
///若要進行變更，請將宣告從設計工具檔案移至
///分開程式碼檔案。
///</remarks>
public partial class Root_Admin_Controls_listConfigValues {
    
    /// <summary>
    ///rptAppSettings 控制項。
    ///</summary>
    /// <remarks>
    ///自動產生的欄位。
    ///若要進行變更，請將宣告從設計工具檔案移至
    ///分開程式碼檔案。
    ///</remarks>
    protected global::System.Web.UI.WebControls.Repeater rptAppSettings;
    
    /// <summary>
    ///Profile 屬性。
    ///</summary>
    protected ProfileCommon Profile {
        // The cast assumes the profile provider produced a ProfileCommon instance; any other
        // profile type throws an invalid cast here.
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }

    /// <summary>
    ///ApplicationInstance 屬性。
    ///</summary>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            // Casting assumes the running application object is the site's global_asax type.
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
