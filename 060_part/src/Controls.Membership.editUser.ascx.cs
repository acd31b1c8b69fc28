/*
 * Edits a membership user's profile: the User's fields are copied into the form's inputs, and the
 * edited values are copied back onto the User. The User is loaded by its Guid key through the
 * membership provider and saved through the provider's UpdateUser with a site name. The
 * image-upload handler writes new picture paths onto the current data object and rebinds the
 * picture preview. FillInstanceFromControls then reads those paths back from the preview, so an
 * uploaded picture is persisted when the form is saved.
 */
using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Controls_Membership_editUser : CssBasedEditUserControl<User, Guid>
{
    protected Label litUserName;
    protected Literal litCreated;
    protected UserControls.Controls_txtEmail txtEmail;
    protected TextBoxPlus txtFirstName;
    protected TextBoxPlus txtLastName;
    protected Controls_ddGender ddGender;
    protected Controls_ddMaritalStatus ddMaritalStatus;
    protected TextBoxPlus txtCity;
    protected Controls_ddCountry ddCountry1;
    protected RadioButtonList rblPrivacy;
    protected TextBoxPlus txtNote;
    protected PlaceHolder phMyNote;
    protected Controls_Membership_profilePicture profilePicture1;
    protected UserControls.UploadSingleImageWithResize uploadSingleImageWithResize1;
    protected TextBoxPlus txtAboutMe;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }


    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public bool HideMyNote
    {
        // The property is the inverse of the placeholder's visibility: setting it to true hides
        // the note section.
        get { return !phMyNote.Visible; }
        set { phMyNote.Visible = !value; }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // This is set during Init so the value is in place before the upload handler reads
        // KeepOriginal to choose how the paths are stored.
        uploadSingleImageWithResize1.KeepOriginal = ConfigHelper.Profile.KeepOriginalPicture;
    }

    protected override void FillControlsFromInstance(User instance)
    {
        // Clearing first means a null instance leaves an empty form, with the picture preview
        // reset as well.
        ClearControl();

        if (instance == null)
            return;

        litUserName.Text = instance.UserName;
        litCreated.Text = instance.CreatedTime.ToString();

        txtEmail.Text = instance.Email;
        txtFirstName.Text = instance.FirstName;
        txtLastName.Text = instance.LastName;
        ddGender.SelectedValue = instance.Gender;
        ddMaritalStatus.SelectedValue = instance.MaritalStatus;
        ddCountry1.SelectedValue = instance.Country;
        txtCity.Text = instance.City;
        txtNote.Text = instance.Comment;
        txtAboutMe.Text = instance.AboutMe;
        // Index 1 means private and index 0 means public, and the reverse mapping on save relies
        // on this same order.
        rblPrivacy.SelectedIndex = instance.IsPrivateOrDefault ? 1 : 0;

        profilePicture1.DataSource = instance;
        profilePicture1.DataBind();
    }

    protected override void FillInstanceFromControls(ref User instance)
    {
        instance.Email = txtEmail.Text;
        instance.FirstName = txtFirstName.Text;
        instance.LastName = txtLastName.Text;
        instance.Gender = ddGender.SelectedValue;
        instance.MaritalStatus = ddMaritalStatus.SelectedValue;
        instance.Country = ddCountry1.SelectedValue;
        instance.City = txtCity.Text;
        instance.Comment = txtNote.Text;
        instance.AboutMe = txtAboutMe.Text;
        // The picture paths come from the preview control rather than from the instance, so paths
        // bound there by an upload handler are what gets saved.
        instance.PictureFilePath = profilePicture1.GetPictureFilePath();
        instance.PictureThumbFilePath = profilePicture1.GetPictureThumbFilePath();
        instance.IsPrivate = rblPrivacy.SelectedIndex == 1;
    }

    protected override void SaveMethod(User instance)
    {
        // An empty or null SiteName on the user falls back to the site helper's SiteName.
        string siteName = !string.IsNullOrEmpty(instance.SiteName) ? instance.SiteName : SiteHelperObject.SiteName;
        ((MediaLibrarianMembershipProvider)Membership.Provider).UpdateUser(instance, siteName);
    }

    protected override User RetrieveInstanceMethod(Guid key)
    {
        // The provider's result is cast to User, so the provider must return that subtype.
        return (User) Membership.Provider.GetUser(key, false);
    }

    protected override BaseManager<User, Guid> Manager
    {
        get { return UserManager.Instance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void uploadSingleImageWithResize1_ImageUploaded(object sender, ImageFileUploadedArgs e)
    {
        var user = GetDataObject();
        // An upload can only be attached to an already loaded user.
        if (user == null)
            throw new InvalidOperationException("User can not be null while uploading profile picture.");

        // When KeepOriginal is true, the thumbnail takes the smaller image and the full path takes
        // the uploaded file. When it is false, the uploaded file becomes the thumbnail and the
        // full path is set to empty.
        if (uploadSingleImageWithResize1.KeepOriginal)
        {
            user.PictureThumbFilePath = e.RootOperatorSmallerImageFilePath;
            user.PictureFilePath = e.RootOperatorFilePath;
        }
        else
        {
            user.PictureThumbFilePath = e.RootOperatorFilePath;
            user.PictureFilePath = string.Empty;
        }
        profilePicture1.DataSource = user;
        profilePicture1.DataBind();
    }

    public override void ClearControl()
    {
        base.ClearControl();
        // The picture preview is reset here in addition to the base clear.
        profilePicture1.ClearControl();
    }
}
