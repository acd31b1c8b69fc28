/*
 * A user control for choosing a media category, either existing from a dropdown or new via an
 * editor, with a radio list picking the mode. GetMediaCategory and OnPreRender both read
 * NewCategory, so the returned category and the visible child always follow the same radio choice.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

public class Controls_mediaCategory : System.Web.UI.UserControl
{
    protected RadioButtonList rblNewExistingCategory;
    protected Controls_ddMediaCategories ddMediaCategories1;
    protected Controls_editMediaCategory EditMediaCategory1;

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

    public Boolean ShowIsPublic
    {
        get
        {
            return EditMediaCategory1.ShowIsPublic;
        }
        set
        {
            EditMediaCategory1.ShowIsPublic = value;
        }
    }

    public Boolean NewCategory
    {
        get
        {
            EnsureChildControls();
            // Only the exact, case-sensitive value "new" selects the editor; any other value means
            // an existing category.
            return rblNewExistingCategory.SelectedValue.Equals("new");
        }
    }

    public MediaCategory GetMediaCategory()
    {
        if (NewCategory)
            return EditMediaCategory1.GetDataObject();
        else
            return ddMediaCategories1.SelectedValue;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Set at PreRender so visibility reflects the radio choice after postback events have run.
        ddMediaCategories1.Visible = !NewCategory;
        EditMediaCategory1.Visible = NewCategory;
    }

}
