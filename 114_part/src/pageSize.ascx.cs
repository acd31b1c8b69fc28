/// <summary>
/// Shows one link button for each PageSize member except the one named "default" (in any letter
/// case), and marks the current size by disabling its button and giving it the "btnDisabled" class.
/// That disabled state is the only record of the selection, so SelectedValue reads it back by
/// scanning for a disabled button. Init preselects PageSize.Default, and a click reselects and then
/// raises SelectedPageSizeChanged. Each path binds the repeater first if it has no items.
/// </summary>
public class Controls_pageSize : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.Repeater rptPageSizes;
    public event System.EventHandler SelectedPageSizeChanged {
        add {
            this.Events.AddHandler(_selectedPageSizeChangedEventKey, value);
        }
        remove {
            this.Events.RemoveHandler(_selectedPageSizeChangedEventKey, value);
        }
    }
    protected virtual void OnSelectedPageSizeChanged(System.EventArgs e) {
        // Handlers are stored in the control's Events list under the static key, so this is null
        // when nothing has subscribed.
        System.EventHandler handler = this.Events[_selectedPageSizeChangedEventKey] as System.EventHandler;
        if (handler != null) {
            handler(this, e);
        }
    }
    public PageSize SelectedValue {
        get {
            EnsureDataBind();
            System.Web.UI.WebControls.LinkButton button;
            foreach (System.Web.UI.WebControls.RepeaterItem item in rptPageSizes.Items) {
                button = (System.Web.UI.WebControls.LinkButton)item.FindControl("btnPageSize");
                // The first disabled button wins, because preSelect disables every button whose
                // argument matches.
                if (!button.Enabled) {
                    return (PageSize)int.Parse(button.CommandArgument);
                }
            }
            throw new System.InvalidOperationException("PageSize has not be pre-selected");
        }
        set {
            preSelect(value);
        }
    }
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        // The "default" member is not listed itself, so this only disables a button whose number
        // equals Default's. If none does, SelectedValue throws until a size is clicked or set.
        preSelect(PageSize.Default);
    }
    protected void preSelect(PageSize pageSize) {
        EnsureDataBind();
        System.Web.UI.WebControls.LinkButton button;
        foreach (System.Web.UI.WebControls.RepeaterItem item in rptPageSizes.Items) {
            button = (System.Web.UI.WebControls.LinkButton)item.FindControl("btnPageSize");
            // Compares as text: a size of 25 disables only the button whose argument is "25".
            button.Enabled = !(button.CommandArgument == ((int)pageSize).ToString());
            button.CssClass = !button.Enabled ? "btnDisabled" : "";
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
    }
    protected void btnPageSize_Click(object sender, System.EventArgs e) {
        System.Web.UI.WebControls.IButtonControl button = (System.Web.UI.WebControls.IButtonControl)sender;
        PageSize pageSize = (PageSize)int.Parse(button.CommandArgument);
        preSelect(pageSize);
        // Raised after preSelect, so handlers that read SelectedValue see the new size.
        OnSelectedPageSizeChanged(System.EventArgs.Empty);
    }
    protected void EnsureDataBind() {
        // Binds only while the repeater is empty, so later calls keep the Enabled states that
        // preSelect set.
        if (rptPageSizes.Items.Count == 0) {
            string[] names = System.Enum.GetNames(typeof(PageSize));
            int index = 0;
            System.Collections.Generic.List<int> sizes = new System.Collections.Generic.List<int>();
            string name;
            foreach (PageSize size in System.Enum.GetValues(typeof(PageSize))) {
                // GetNames and GetValues use the same order, so this index pairs each value with
                // its own name.
                name = names[index++];
                if (string.Compare(name, "default", true) != 0) {
                    sizes.Add((int)size);
                }
            }
            rptPageSizes.DataSource = sizes;
            rptPageSizes.DataBind();
        }
    }
    private static readonly object _selectedPageSizeChangedEventKey = new object();
}
