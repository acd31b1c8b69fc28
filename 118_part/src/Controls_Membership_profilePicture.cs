/*
 * Shows a user's profile picture, either as a plain image or, when the user has a picture file
 * path, as a link whose image is the thumbnail URL and whose target is the resolved picture URL.
 * FillControlsFromInstance clears both controls and then fills one of them. OnPreRender shows the
 * link only when the plain image is hidden. The path getters read the stored URLs back through
 * ImageHandler, so they reflect the last fill.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode.BaseControls;
using MediaLibrarian.WebCode.HttpHandlers;
using MediaLibrarian.WebCode;
public class Controls_Membership_profilePicture : MembershipImageBaseUserControl
{
    protected System.Web.UI.WebControls.Image imgProfilePicture;
    protected HyperLink hlProfilePicture;
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    public string GetPictureFilePath()
    {
        return ImageHandler.ExtractImagePath(hlProfilePicture.NavigateUrl);
    }
    public string GetPictureThumbFilePath()
    {
        string smallerPicturePath = ImageHandler.ExtractImagePath(getSmallerPicturePath());
        // A path that IsEmptyProfileImagePath rejects comes back as an empty string instead of the
        // extracted value.
        if (IsEmptyProfileImagePath(smallerPicturePath))
            return string.Empty;
        return smallerPicturePath;
    }
    protected override void FillControlsFromInstance(User instance)
    {
        // Clearing first stops URLs from a previous user surviving a null instance or a switch
        // between the two display modes.
        ClearControl();
        if (instance == null)
            return;
        if (string.IsNullOrEmpty(instance.PictureFilePath))
        {
            imgProfilePicture.Visible = true;
            imgProfilePicture.ImageUrl = GetThumbFilePath(instance);
        }
        else
        {
            imgProfilePicture.Visible = false;
            hlProfilePicture.ImageUrl = GetThumbFilePath(instance);
            hlProfilePicture.NavigateUrl = ImageHandler.ResolveImagePath(instance.PictureFilePath, true);
        }
    }
    private string getSmallerPicturePath()
    {
        // Only the picture-path branch sets the link's image, so a non-empty value means link mode
        // is active.
        if (!string.IsNullOrEmpty(hlProfilePicture.ImageUrl))
            return hlProfilePicture.ImageUrl;
        return imgProfilePicture.ImageUrl;
    }
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    public override void ClearControl()
    {
        base.ClearControl();
        imgProfilePicture.ImageUrl = string.Empty;
        hlProfilePicture.ImageUrl = string.Empty;
        hlProfilePicture.NavigateUrl = string.Empty;
    }
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Setting visibility here, after filling, means the two controls are never both visible.
        hlProfilePicture.Visible = !imgProfilePicture.Visible;
    }
}
