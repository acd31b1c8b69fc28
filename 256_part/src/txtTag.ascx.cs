/*
 * Wraps one text box as a property editor: a value written in is shown as text, and reading it
 * back returns the box's trimmed text.
 */
using System;
using System.Web.UI;

public class Widgets_PropertyEditors_txtTag : UserControl, zalnoRo.WebControls.WebParts.IWebEditor
{
    protected zalnoRo.WebControls.TextBoxPlus txtTag;

    #region Base Page, Profile and Global

    protected new ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #region IWebPeropertyEditor Members

    public object EditorValue
    {
        get
        {
            // Trims surrounding whitespace, so an entry of "  abc " reads back as "abc".
            return txtTag.Text.Trim();
        }
        set
        {
            // Null clears the box; any other object is shown through its ToString result.
            txtTag.Text = (value != null) ? value.ToString() : string.Empty;
        }
    }
    public void SetParameter(object parameter)
    { }

    #endregion
}
