/*
 * Offers a dropdown of whole numbers from 1 up to MaxValue and returns the chosen one as the
 * editor value. SetParameter sets MaxValue, and EnsureData fills the list on first use, from
 * OnInit or either EditorValue accessor, so MaxValue must be set before that.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls.WebParts;

public class Widgets_PropertylEditors_ddNumber : System.Web.UI.UserControl, IWebEditor
{
    public const int DEFAULT_MAX_VALUE = 50;

    protected DropDownList ddList;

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

    private int _maxValue;

    public int MaxValue
    {
        get { return _maxValue; }
        set { _maxValue = value; }
    }

    #region IWebEditor Members

    protected override void OnInit(EventArgs e)
    {
        EnsureData();
        base.OnInit(e);
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public object EditorValue
    {
        get
        {
            EnsureData();
            return int.Parse(ddList.SelectedValue);
        }
        set
        {
            EnsureData();
            ddList.ClearSelection();
            if (value == null)
                return;
            // A value not in the list makes FindByValue return null and IndexOf return -1, which
            // leaves nothing selected; the value 7 selects index 6.
            ddList.SelectedIndex = ddList.Items.IndexOf(ddList.Items.FindByValue(value.ToString()));
        }
    }

    public void SetParameter(object parameter)
    {
        // A boxed int such as 10 is kept; 0, negatives or any non-int, including the string "10",
        // give 50.
        if (parameter is int && (int)parameter > 0)
            MaxValue = (int)parameter;
        else
            MaxValue = DEFAULT_MAX_VALUE;
    }

    #endregion
    #region Private methods

    protected void EnsureData()
    {
        // Once the list has items it is not rebuilt, so a later MaxValue change is ignored; with
        // MaxValue 0 nothing is added.
        if (ddList.Items.Count <= 0)
        {
            for (int i = 1; i <= MaxValue; i++)
                ddList.Items.Add(i.ToString());
        }
    }

    #endregion
}
