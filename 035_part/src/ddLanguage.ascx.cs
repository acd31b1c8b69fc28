/*
 * Wraps a language drop-down in a user control. On a first request it can preselect the item
 * matching the current UI culture, and picking another item redirects to the current URL with a
 * "uiculture" query parameter. Callers can read or set the selection by item value, reach the list
 * directly, or empty it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using MediaLibrarian.WebCode;

public class Controls_ddCulture : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.DropDownList ddLanguage;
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
    [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.DropDownList DropDownListControl {
        get {
            return this.ddLanguage;
        }
    }
    public bool PreSelectCurrentCulture { get; set; }
    public string SelectedUICulture {
        get { return ddLanguage.SelectedValue; }
        set {
            ddLanguage.ClearSelection();
            // If no item has this value, FindByValue returns null and IndexOf gives -1, so nothing
            // stays selected. ClearSelection first drops any earlier selection.
            ddLanguage.SelectedIndex = ddLanguage.Items.IndexOf(ddLanguage.Items.FindByValue(value));
        }
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);

        if (IsPostBack) return;

        // preselect current culture for user
        if (PreSelectCurrentCulture && !StateHelper.IsCurrentUICultureAuto()) {
            ListItem li = ddLanguage.Items.FindByValue(System.Globalization.CultureInfo.CurrentUICulture.Name);
            if (li == null) {
                // Falls back from a full culture name such as "fr-CA" to its language code "fr"
                // when only the neutral language is listed.
                li = ddLanguage.Items.FindByValue(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            }
            if (li != null) {
                ddLanguage.SelectedIndex = ddLanguage.Items.IndexOf(li);
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e) {
    }

    public void ClearControl() {
        this.ddLanguage.Items.Clear();
    }

    protected void ddLanguage_SelectedIndexChanged(object sender, EventArgs e) {
        // Sends the chosen item's value as the "uiculture" query parameter on a reload of the raw
        // URL.
        Response.Redirect(MediaLibrarianCore.Helpers.URLs.AddQueryParameterToRawUrl("uiculture", ddLanguage.SelectedValue, false));
    }
}
