/*
 * Shows a registered user's profile read-only. FillControlsFromInstance resets the control, writes
 * HTML-encoded text into literals and shows each optional field's placeholder only when its value
 * is present. It renders enums by their descriptions, looks up the country as a resource key, and
 * shows feedback and rating totals. ShowEmail and the fill step share the email placeholder's
 * Visible flag.
 */
using System;
using System.Web;
using MediaLibrarianCore;
using PrinoRen;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;

/// <summary>
/// View a registered user's details
/// </summary>
public partial class Controls_Membership_viewUser : InstanceBoundUserControl<User, Guid>
{
    #region Properties

    /// <summary>
    /// Determines if the email control is displayed
    /// </summary>
    public bool ShowEmail
    {
        get
        {
            // Visible also reads false when any parent control is hidden.
            return this.phEmail.Visible;
        }
        set
        {
            this.phEmail.Visible = value;
        }
    }

    #endregion
        
    #region Private Methods

    /// <summary>
    /// Fills the control's controls with the values from a User object
    /// </summary>
    /// <param name="instance">the User object</param>
    protected override void FillControlsFromInstance(User instance)
    {
        this.ClearControl();
        // The object cast forces a reference null check that bypasses any overloaded == operator
        // on User.
        if ((object)instance == null)
            return;

        this.litUserName.Text = HttpUtility.HtmlEncode(instance.UserName);
        // Because ShowEmail reads this same flag, hiding it here for an empty email makes
        // ShowEmail return false afterwards.
        this.phEmail.Visible = this.ShowEmail && !string.IsNullOrEmpty(instance.Email);
        this.litEmail.Text = HttpUtility.HtmlEncode(instance.Email);
        this.phFirstName.Visible = !string.IsNullOrEmpty(instance.FirstName);
        this.litFirstName.Text = HttpUtility.HtmlEncode(instance.FirstName);
        this.phLastName.Visible = !string.IsNullOrEmpty(instance.LastName);
        this.litLastName.Text = HttpUtility.HtmlEncode(instance.LastName);
        this.phGender.Visible = instance.Gender.HasValue;
        // The literal is written only when a value exists; otherwise its placeholder is hidden.
        if (instance.Gender.HasValue)
            this.litGender.Text = EnumHelper.GetDescription<Gender>(instance.Gender.Value);
        this.phMaritalStatus.Visible = instance.MaritalStatus.HasValue;
        if (instance.MaritalStatus.HasValue)
            this.litMaritalStatus.Text = EnumHelper.GetDescription<MaritalStatus>(instance.MaritalStatus.Value);
        this.phCity.Visible = !string.IsNullOrEmpty(instance.City);
        this.litCity.Text = HttpUtility.HtmlEncode(instance.City);
        this.phCountry.Visible = !string.IsNullOrEmpty(instance.Country);
        // The stored country acts as a resource key; GetString returns null for an unknown key,
        // leaving the literal empty.
        if (!string.IsNullOrEmpty(instance.Country))
            this.litCountry.Text = MediaLibrarianCore.Resources.Countries.ResourceManager.
                GetString(instance.Country);
        // Formatted with the current thread culture.
        this.litLastActivity.Text = instance.LastActivityDate.ToString();
        this.litNumberOfComments.Text = instance.GetTotalNumberOfMediaFeedback().ToString();
        this.litNumberOfRatings.Text = instance.GetTotalNumberOfMediaRating().ToString();
        this.phAboutMe.Visible = !string.IsNullOrEmpty(instance.AboutMe);
        this.litAboutMe.Text = HttpUtility.HtmlEncode(instance.AboutMe);
        // The picture control renders from the whole User, so it needs DataBind after DataSource
        // is set.
        this.profilePicture1.DataSource = instance;
        this.profilePicture1.DataBind();            
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Fires upon Page Load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #endregion Event Handlers
}
