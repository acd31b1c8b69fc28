/*
 * Drop-down user control for media categories: it gives its generic single-drop-down base the
 * category manager, and limits the ObjectDataSource's select to the current site.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Controls_ddMediaCategories : MediaLibrarian.WebCode.SingleDropDownUserControl<MediaCategory, Guid>
{
    protected DropDownList ddList;
    protected ObjectDataSource DataSource1;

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
    /// <summary>
    /// Supplies the base class's manager: the shared MediaCategoryManager instance for Guid-keyed
    /// MediaCategory items.
    /// </summary>
    protected override BaseManager<MediaCategory, Guid> Manager
    {
        get
        {
            return MediaCategoryManager.Instance;
        } 
    }
    public Controls_ddMediaCategories()
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Handles DataSource1's Selecting event and sets the whereClause input parameter.
    /// </summary>
    protected void DataSource1_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
    {
        string siteName = SiteHelper.GetCurrentSiteName();
        // Single quotes are doubled so the name stays one SQL literal, e.g. A'B gives SiteName =
        // 'A''B'; a null name is formatted as empty, giving SiteName = ''.
        e.InputParameters["whereClause"] = string.Format("SiteName = '{0}'", siteName == null ? null : siteName.Replace("'", "''"));
    }
}
