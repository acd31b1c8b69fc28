#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// login class.
    /// </summary>
    public partial class Root_Admin_Login : MediaLibrarian.WebCode.BaseRootAdminPage, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected global::ProfileCommon Profile {
            get {
                // The cast throws InvalidCastException if the context profile is not a
                // ProfileCommon.
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Page_Load method.
        /// </summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
        }
        
        /// <summary>
        /// btnLogin_Click method.
        /// </summary>
        /// <remarks>
        /// Authenticates the root administrator and redirects to the admin home page,
        /// or shows the error message on the page.
        /// </remarks>
        protected void btnLogin_Click(object sender, global::System.EventArgs e) {
            // Starts as null, and Authenticate may fill it through the ref argument. If a failure
            // leaves it unset, the label below receives null.
            string errorMessage = null;
            bool authenticated = global::RootAdminAuthentication.Authenticate(txtUserName.Text, txtPassword.Text, out errorMessage);
            if (!authenticated) {
                // Shows the returned message in place, and the return keeps a failed sign-in from
                // reaching the redirect.
                InlineMessage1.Text = errorMessage;
                return;
            }
            // Reached only after Authenticate returns true. Response.Redirect(string) ends the
            // current response, so nothing placed after this line would run.
            base.Response.Redirect(global::MediaLibrarianCore.Helpers.URLs.RootAdminHomeURL);
        }
    }
}

#pragma warning restore 1591
