/// <summary>
/// Edits a set of site map nodes through a repeater of per-node editors. Data binding pushes
/// DataSource into the repeater, and Save reads each editor back and writes its node through the
/// site map provider. ClearControl empties the repeater, and it runs before every rebind, so a null
/// DataSource leaves no rows.
/// </summary>
public class @Root_Setup_Controls_editRootSiteNodes : System.Web.UI.UserControl, IClearableControl {

    protected System.Web.UI.WebControls.Repeater rptSiteNodes;

    /// <summary>
    /// Read only during data binding, so changes after binding reach the repeater only when
    /// DataBind runs again.
    /// </summary>
    public System.Collections.Generic.List<System.Web.SiteMapNode> DataSource {
        get;
        set;
    }

    protected void Page_Load(object sender, System.EventArgs e) {
    }

    protected override void OnDataBinding(System.EventArgs e) {
        base.OnDataBinding(e);
        FillControlsFromInstance(DataSource);
    }

    public void Save() {
        foreach (System.Web.UI.WebControls.RepeaterItem item in rptSiteNodes.Items) {
            UserControls.EditSiteNode editor = (UserControls.EditSiteNode)item.FindControl("editSiteNode1");
            System.Web.SiteMapNode node = editor.GetDataObject();
            // The cast throws if the configured provider is any other type.
            MediaLibrarianCore.MediaLibrarianSiteMapProvider provider = (MediaLibrarianCore.MediaLibrarianSiteMapProvider)System.Web.SiteMap.Provider;
            // A node with a resource key is saved with an empty title; only nodes without one keep
            // their typed title.
            if (string.IsNullOrEmpty(node.ResourceKey)) {
                provider.UpdateNode(node.Url, null, node.Title, node.Url, getRoles(node.Roles), node.ResourceKey);
            } else {
                provider.UpdateNode(node.Url, null, string.Empty, node.Url, getRoles(node.Roles), node.ResourceKey);
            }
        }
    }

    /// <summary>
    /// Returns null for a missing or empty role list; otherwise only the string entries are kept
    /// (OfType drops the rest) and passed to JoinString with a comma separator.
    /// </summary>
    private string getRoles(System.Collections.IList roles) {
        if (roles == null || roles.Count == 0) {
            return null;
        }
        string[] roleNames = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<string>(roles));
        return MediaLibrarianCore.Helpers.TextHelper.JoinString(roleNames, ",");
    }

    protected virtual void FillControlsFromInstance(System.Collections.Generic.List<System.Web.SiteMapNode> instance) {
        // Clearing first means a null instance returns with no rows instead of keeping stale
        // editors.
        ClearControl();
        if (instance == null) {
            return;
        }
        rptSiteNodes.DataSource = instance;
        rptSiteNodes.DataBind();
    }

    public void ClearControl() {
        rptSiteNodes.DataSource = null;
        rptSiteNodes.DataBind();
    }
}
