/*
 * A user control that turns its Skin value into a CSS class name and exposes typed views of the
 * current request's profile and application instance.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Principal;


using Resources;
using MediaLibrarian.WebCode;


public class Controls_StyledPanel : BoxUserControl
{
    protected PlaceHolder HeaderContainerID;
    protected PlaceHolder ContentContainerID;

    /// <summary>
    /// Hides the inherited Profile; the cast throws if the context's profile is not a
    /// ProfileCommon.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon) this.Context.Profile; }
    }

	protected new ASP.global_asax ApplicationInstance
	{
		get { return (ASP.global_asax)this.Context.ApplicationInstance; }
	}

    private StyledPanelSkin _skin;
    public StyledPanelSkin Skin
    {
        get { return _skin; }
        set { _skin = value; }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    protected string GetClassName()
    {
        // Appends Skin's text form to "box"; a null Skin yields just "box".
        return string.Format("box{0}", Skin);
    }
}
