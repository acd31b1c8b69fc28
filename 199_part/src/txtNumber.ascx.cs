/*
 * Edits a whole-number value in a text box and exposes it through EditorValue, converting between
 * the box's text and an int.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using zalnoRo.WebControls.WebParts;

public class Widgets_PropertyEditors_txtNumber : System.Web.UI.UserControl, IWebEditor
{
    protected TextBoxPlus txtNumber;
    protected CompareValidator cvNumber;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region IWebEditor Members

    public object EditorValue
    {
        get
        {
            int val;
            // Empty, non-numeric or out-of-range text gives null rather than zero; for example
            // "42" returns 42 and "4.2" returns null.
            if (int.TryParse(txtNumber.Text, out val))
            {
                return val;
            }
            return null;
        }
        set
        {
            // A null value clears the box; any other value is shown using its ToString text.
            txtNumber.Text = value != null ? value.ToString() : String.Empty;
        }
    }

    public void SetParameter(object parameter)
    {
        
    }

    #endregion
}
