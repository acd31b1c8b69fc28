/// <summary>
/// Fills a drop-down with one entry per classified category file from SetupHelper, showing a
/// readable file name and carrying the full path as the value, under a leading placeholder entry
/// whose value is empty. The list is filled once, either in OnInit on the first request or on
/// demand when SelectedValue is read. The inner list's selection change is re-raised as this
/// control's own SelectedIndexChanged event, with subscribers kept in the control's Events list.
/// </summary>
public class Root_Setup_Controls_ddClassifiedCategories : System.Web.UI.UserControl {
    
    /// <summary>
    /// Key under which SelectedIndexChanged subscribers are stored in Events.
    /// </summary>
    private static readonly object selectedIndexChangedEventKey = new object();
    
    protected System.Web.UI.WebControls.DropDownList ddList;
    
    protected ProfileCommon Profile {
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public event System.EventHandler SelectedIndexChanged {
        add {
            this.Events.AddHandler(selectedIndexChangedEventKey, value);
        }
        remove {
            this.Events.RemoveHandler(selectedIndexChangedEventKey, value);
        }
    }
    
    /// <summary>
    /// Looks up the combined delegate by key; with no subscribers nothing is called.
    /// </summary>
    protected virtual void OnSelectedIndexChanged(System.EventArgs e) {
        System.EventHandler handler = ((System.EventHandler)(this.Events[selectedIndexChangedEventKey]));
        if ((handler != null)) {
            handler(this, e);
        }
    }
    
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.DropDownList DropDownListControl {
        get {
            return this.ddList;
        }
    }
    
    public string SelectedValue {
        get {
            // OnInit skips filling on postback, so this fills the list first if it is still empty.
            this.EnsureDataBind();
            return this.ddList.SelectedValue;
        }
    }
    
    protected void EnsureDataBind() {
        // Binds only while the list is empty. The placeholder is always added, so even with no
        // files the count becomes 1 and binding is not repeated.
        if ((this.ddList.Items.Count == 0)) {
            foreach (System.IO.FileInfo f in SetupHelper.GetClassfiedCategoryFiles()) {
                System.Web.UI.WebControls.ListItem li = new System.Web.UI.WebControls.ListItem(this.normalizeFileName(f.Name), f.FullName);
                this.ddList.Items.Add(li);
            }
            // Inserted after the file items so it lands at index 0 and is selected by default; its
            // empty value means no file was chosen.
            this.ddList.Items.Insert(0, new System.Web.UI.WebControls.ListItem((("= " 
                            + (MediaLibrarianCore.TH.Translate(this, "Text_SelectPredefined") + " =")) as string), ""));
        }
    }
    
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        if (this.IsPostBack) {
            return;
        }
        this.EnsureDataBind();
    }
    
    protected void Page_Load(object sender, System.EventArgs e) {
    }
    
    private string normalizeFileName(string fileName) {
        if (string.IsNullOrEmpty(fileName)) {
            return string.Empty;
        }
        // Removes two extensions, so "CarsForSale.en.xml" becomes "CarsForSale" before
        // SplitCamelCase is applied.
        return MediaLibrarianCore.Helpers.TextHelper.SplitCamelCase(System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetFileNameWithoutExtension(fileName)));
    }
    
    protected void ddList_SelectedIndexChanged(object sender, System.EventArgs e) {
        // Forwards the event with this control as sender and no event data.
        this.OnSelectedIndexChanged(System.EventArgs.Empty);
    }
}
