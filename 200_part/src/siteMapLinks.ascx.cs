using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Root_Admin_Controls_siteMapLinks : RootAdminSiteMapUserControl
{
    #region Properties declaration

    //getter of Profile property in base type
    protected new ProfileCommon Profile
    {
        // The hard cast throws InvalidCastException if the current profile is not a ProfileCommon,
        // and NullReferenceException if Context is null.
        get { return (ProfileCommon) Context.Profile; }
    }

    //getter of ApplicationInstance property in base type
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            // Throws InvalidCastException when the running application instance is not the
            // global.asax type.
            return (ASP.global_asax) Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Gets site map data source
    /// </summary>
    [System.ComponentModel.DesignerSerializationVisibilityAttribute(
	System.ComponentModel.DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.SiteMapDataSource SiteMapDataSourceControl
    {
        // Content serialization lets designers persist the data source's inner settings rather
        // than replacing the instance.
        get { return this.SiteMapDataSource1; }
    }

    #endregion

    #region Methods

    protected void Page_Load(object sender, EventArgs e)
    {
    }

#endregion 
}
