/*
 * Code-behind for an admin page whose load handler does nothing.
 */
using System;
using System.Web.Security;
using MediaLibrarian.WebCode;

public partial class Root_Admin_Subscriptions_PaymentOptions : BaseRootAdminPage {
        /// <summary>
        /// Empty handler, so loading this page runs no page-specific logic.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {

        }
}
