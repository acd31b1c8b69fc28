#pragma warning disable 1591

using MediaLibrarian.WebCode;

namespace ASP {
    
    
    /// <summary>
    ///_template_Root_2Columns class.
    ///</summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class _template_Root_2Columns : BaseRootMasterPage {
        
        /// <summary>
        ///Профиль управления.
        ///</summary>
        /// <remarks>
        ///Автоматически созданное свойство.
        ///</remarks>
        protected global::ProfileCommon Profile {
            get {
                // The cast assumes the profile object in the current context is a ProfileCommon;
                // any other type throws InvalidCastException.
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance управления.
        ///</summary>
        /// <remarks>
        ///Автоматически созданное свойство.
        ///</remarks>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // Throws InvalidCastException if the running application instance is not
                // ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Only content pages deriving from BaseRootPage can ask to hide the breadcrumb; any other
        /// page leaves SiteMapPath1 at its markup default visibility.
        /// </summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            if ((this.Page is BaseRootPage)) {
                SiteMapPath1.Visible = !((BaseRootPage)(this.Page)).HideBreadcrumbNavigation;
            }
        }
    }
}

#pragma warning restore 1591
