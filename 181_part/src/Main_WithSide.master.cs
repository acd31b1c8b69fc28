/*
 * Gives a side-column master page, built on BaseMasterPage, typed access to the current request's
 * profile and application object. Both properties read the current HttpContext on every access and
 * cast the result, so they hold no state of their own, and Page_Load does nothing. Warning 1591,
 * about missing XML documentation on visible members, is silenced from here to the matching
 * restore at the end.
 */
#pragma warning disable 1591

    using global::System;
    using global::System.Collections;
    using global::System.Collections.Specialized;
    using global::System.Configuration;
    using global::System.IO;
    using global::System.Resources;
    using global::System.Text;
    using global::System.Text.RegularExpressions;
    using global::System.Web;
    using global::System.Web.Caching;
    using global::System.Web.DynamicData;
    using global::System.Web.Profile;
    using global::System.Web.Routing;
    using global::System.Web.Security;
    using global::System.Web.SessionState;
    using global::System.Web.UI;
    using global::System.Web.UI.HtmlControls;
    using global::System.Web.UI.WebControls;
    using global::System.Web.UI.WebControls.WebParts;
    using global::System.Web.Configuration;
    
    #line 2 "P:\C#\Webapps\MediaLibrarian\WebCommon\template\Walls\Main\withside.master"
    
    #line default
    #line hidden
    
    
    #line 3 "P:\C#\Webapps\MediaLibrarian\WebCommon\template\Walls\Main\withside.master"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    using MediaLibrarian.WebCode;
    
    
    /// <summary>
    ///_template_Walls_Main_WithSide 的类
    ///</summary>
    
    public class _template_Walls_Main_WithSide : BaseMasterPage {
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::ProfileCommon Profile {
            get {
                // The cast is redone on each get. A profile object of any other type throws
                // InvalidCastException, while a null profile passes through as null.
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
    
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax instance.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, System.EventArgs e) {
        }
    }

#pragma warning restore 1591
