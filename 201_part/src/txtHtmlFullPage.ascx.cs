/// <summary>
/// Wraps a TinyMCE text area so its HTML becomes the control's Text for validation and binding,
/// with a custom validator that can require content. The base class reaches the editor through
/// TextAreaControl and is told not to link CSS files.
/// </summary>
[System.Web.UI.ValidationProperty("Text")]
[System.Web.UI.ControlValueProperty("Text")]
public class Controls_txtHtmlFullPage : HtmlEditorUserControl, IClearableControl {
    protected Moxiecode.TinyMCE.Web.TextArea txtArea;
    protected System.Web.UI.WebControls.CustomValidator cvBody;
    protected ProfileCommon Profile {
        get {
            return (ProfileCommon)(object)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)(object)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Being required is only the validator's visibility, so hiding it turns the required check
    /// off.
    /// </summary>
    public bool IsRequired {
        get {
            return cvBody.Visible;
        }
        set {
            cvBody.Visible = value;
        }
    }
    public string Text {
        get {
            return txtArea.Value;
        }
        set {
            txtArea.Value = value;
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
    }
    public void ClearControl() {
        txtArea.Value = string.Empty;
    }
    protected void cvBody_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args) {
        // Only null or empty text fails, so whitespace or empty markup still passes.
        args.IsValid = !string.IsNullOrEmpty(txtArea.Value);
    }
    protected override Moxiecode.TinyMCE.Web.TextArea TextAreaControl {
        get {
            return txtArea;
        }
    }
    protected override bool LinkCssFiles {
        get {
            return false;
        }
    }
}
