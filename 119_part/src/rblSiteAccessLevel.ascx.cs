/*
 * Maps a four-option access radio list to two flags, site-wide public and registration required,
 * and back. Before rendering it registers jQuery and shows the comment-script placeholders only
 * when the comment checkbox area is visible.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore.Helpers;

public partial class Controls_Site_rblSiteAccessLevel : System.Web.UI.UserControl
{
    public bool IsEntireSitePublic
    {
        // Indexes 0 and 2 are public; paired with RequiresRegistration (2 and 3), each index is
        // one flag pair, e.g. 2 means public with registration.
        get { return rblAccess.SelectedIndex == 0 || rblAccess.SelectedIndex == 2; }
    }

    public bool RequiresRegistration
    {
        get { return rblAccess.SelectedIndex == 2 || rblAccess.SelectedIndex == 3; }
    }

    /// <summary>
    /// The checkbox is inverted: checked means comments are not allowed.
    /// </summary>
    public bool AllowPublicComments { get{ return !cbDoNotAllowPublicComments.Checked;} 
    set { cbDoNotAllowPublicComments.Checked = !value;} }

    public bool DisplayPublicCommentsSelection { get { return phAllowPublicComments.Visible;} 
        set { phAllowPublicComments.Visible = value;} }

    /// <summary>
    /// Each flag combination matches exactly one branch, so later ifs never overwrite an earlier
    /// selection.
    /// </summary>
    public void SelectIndex(bool isEntireSitePublic, bool requiresRegistration)
    {
        if (isEntireSitePublic && !requiresRegistration)
        {
            rblAccess.SelectedIndex = 0;
        }

        if (!isEntireSitePublic && !requiresRegistration)
        {
            rblAccess.SelectedIndex = 1;
        }

        if (isEntireSitePublic)
        {
            if (requiresRegistration)
            {
                rblAccess.SelectedIndex = 2;
            }
        }

        if (!isEntireSitePublic)
        {
            if (requiresRegistration)
            {
                rblAccess.SelectedIndex = 3;
            }
        }
    }

    public RadioButtonList RadioButtonListControl
    {
        get { return rblAccess; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        ClientScriptHelper.RegisterJQueryInclude(Page);
        phAllowPublicCommentsScript.Visible = DisplayPublicCommentsSelection;
        phAllowPublicCommentsScriptFunction.Visible = DisplayPublicCommentsSelection;
    }
}
