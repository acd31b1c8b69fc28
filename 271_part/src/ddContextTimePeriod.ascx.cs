/*
 * A drop-down of ContextTimePeriod values that also works as an editor, exposing its selection as
 * an untyped EditorValue that reads and writes the list's SelectedValue.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class Controls_ddContextTimePeriod : EnumDropDownList<ContextTimePeriod>, zalnoRo.WebControls.WebParts.IWebEditor
{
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

    public object EditorValue
    {
        get { return SelectedValue; }
        set
        {
            // Any value that is not a ContextTimePeriod, including null, selects Day instead of
            // failing on the cast.
            if (value is ContextTimePeriod) SelectedValue = (ContextTimePeriod)value;
            else SelectedValue = ContextTimePeriod.Day;
        }
    }

    public void SetParameter(object parameter)
    {

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

}
