/*
 * Wraps a Telerik time picker as an IWebEditor, converting incoming values to the picker's date
 * and exposing its selection as the editor value.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore.Helpers;
using Telerik.Web.UI;

public class Widgets_PropertyEditors_txtTime : System.Web.UI.UserControl, IWebEditor
{
    protected RadTimePicker txtTime;

#region Property

        protected ProfileCommon Profile
        {
            get
            {
                return (ProfileCommon)Context.Profile;
            }
        }
        protected ASP.global_asax ApplicationInstance
        {
            get
            {
                return (ASP.global_asax)Context.ApplicationInstance;
            }
        }

#endregion

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Sets the picker's culture during init, derived from the current thread culture through
        // the helper.
        txtTime.Culture = LocalizationHelper.ConvertToCultureSpecific(System.Globalization.CultureInfo.CurrentCulture);
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #region IWebEditor Members

    public object EditorValue
    {
        get
        {
            return txtTime.SelectedDate;
        }
        set
        {
            DateTime dt;
            // Strings are parsed with the current culture. An unparseable string falls to the else
            // branch, where the "as DateTime?" cast yields null and clears the selection. The same
            // happens for any non-DateTime value, such as an int.
            if (value is string && DateTime.TryParse((string)value, out dt))
                txtTime.SelectedDate = dt;
            else
                txtTime.SelectedDate = value as DateTime?;
        }
    }

    /// <summary>
    /// Parameters are ignored; this editor needs no configuration.
    /// </summary>
    public void SetParameter(object parameter)
    {
    }

    #endregion
}
