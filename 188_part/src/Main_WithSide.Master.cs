/*
 * Master page code-behind that inherits all behaviour from BaseMasterPage and leaves its load
 * handler empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
public partial class _template_BabyPink_Main_WithSide : BaseMasterPage {
    protected void Page_Load(object sender, EventArgs e) {}
}
