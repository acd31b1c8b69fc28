/// <summary>
/// Edits a plain string through the txtPlainText text box: reading EditorValue returns the box's
/// current text, and assigning it converts the value to a string and puts it in the box.
/// </summary>
public class Widgets_PropertyEditors_txtPlainText : System.Web.UI.UserControl, zalnoRo.WebControls.WebParts.IWebEditor {
    protected zalnoRo.WebControls.TextBoxPlus txtPlainText;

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

    protected void Page_Load(object sender, System.EventArgs e) {
    }

    public object EditorValue {
        get {
            return this.txtPlainText.Text;
        }
        set {
            // A null value becomes an empty string, so the box is cleared rather than failing.
            this.txtPlainText.Text = System.Convert.ToString(value);
        }
    }

    public void SetParameter(object parameter) {
    }
}
