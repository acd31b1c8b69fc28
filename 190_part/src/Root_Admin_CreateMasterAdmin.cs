/*
 * Creates a master admin user through an embedded user-creation control; on success the click
 * handler hides the main panel, and rendering then shows the confirmation panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using User = MediaLibrarianCore.User;

public partial class Root_Admin_CreateMasterAdmin : BaseRootAdminPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void Render(System.Web.UI.HtmlTextWriter writer)
    {
        // The confirmation panel shows exactly when the main panel is hidden, and setting this at
        // render time picks up the change made by the click handler.
        panelConfirm.Visible = !panelMain.Visible;
        base.Render(writer);
    }

    protected void btnCreate_Click(object sender, EventArgs e)
    {
        String password;
        User adminUser;
        var res = CreateMasterAdminUserWithSite(out adminUser,out password);
        if (res)
        {
            panelMain.Visible = false;
        }
        
    }

    private bool CreateMasterAdminUserWithSite(out User masterAdminUser, out String password)
    {
        password = null;
        var sendMessage = false;
        // A null result means creation failed; password and sendMessage start as null and false
        // and are passed by reference, so the control may change them.
        masterAdminUser = createNewUserSmall1.CreateMasterAdminUser(ref password, ref sendMessage);
        if (masterAdminUser == null)
        {
            InlineMessage1.Text = TH.Translate(this, "Text_MasterAdminNotCreated");
            return false;
        }

        return true;
    }
}
