/*
 * Edits a boolean through a two-item drop-down and exposes it as EditorValue. OnInit fills the
 * list with translated True and False labels at indexes 0 and 1. The getter and setter both depend
 * on that order.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class Widgets_PropertyEditors_cbTrueFalse : System.Web.UI.UserControl, zalnoRo.WebControls.WebParts.IWebEditor {
    protected System.Web.UI.WebControls.DropDownList ddTrueFalse;
    protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }

    protected override void OnInit(EventArgs e) {
        // The list is filled only when it is empty, so a repeated OnInit does not add a second
        // pair.
        if (ddTrueFalse.Items.Count <= 0) {
            ddTrueFalse.Items.Add(new System.Web.UI.WebControls.ListItem(
                MediaLibrarianCore.TH.Translate("CommonStrings", "True"), bool.TrueString));
            ddTrueFalse.Items.Add(new System.Web.UI.WebControls.ListItem(
                MediaLibrarianCore.TH.Translate("CommonStrings", "False"), bool.FalseString));
        };
        base.OnInit(e);
    }
    protected void Page_Load(object sender, EventArgs e) {

    }

    #region IWebEditor Members

    public object EditorValue {
        get {
            // Only index 0 yields true; index 1, or -1 when nothing is selected, yields false.
            return ddTrueFalse.SelectedIndex == 0;
        }
        set {
            // The comparison ignores case, so "true" selects index 0. Null, "False" or any other
            // text selects index 1.
            ddTrueFalse.SelectedIndex = (value != null &&
                string.Compare(value.ToString(), bool.TrueString, true) == 0) ? 0 : 1;
        }
    }

    public void SetParameter(object parameter) {

    }

    #endregion
}
