using System;
using System.ComponentModel;

namespace MediaLibrarianCore
{
    /// <summary>
    /// The profile of a member: names, gender, marital status, location, about-me text, privacy
    /// and picture, as the member edits them.
    /// </summary>
    public partial class User
    {
        #region profile columns

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public Gender? Gender { get; set; }

        public MaritalStatus? MaritalStatus { get; set; }

        /// <summary>
        /// The English name of the country (a key of the Countries resources).
        /// </summary>
        public string Country { get; set; }

        public string City { get; set; }

        public string AboutMe { get; set; }

        /// <summary>
        /// Whether only the member sees the profile; null until the member chooses.
        /// </summary>
        public bool? IsPrivate { get; set; }

        /// <summary>
        /// The app-relative path of the full-size picture, empty when only a thumbnail was kept.
        /// </summary>
        public string PictureFilePath { get; set; }

        /// <summary>
        /// The app-relative path of the picture's thumbnail.
        /// </summary>
        public string PictureThumbFilePath { get; set; }

        #endregion

        /// <summary>
        /// A profile whose member never chose counts as private.
        /// </summary>
        public bool IsPrivateOrDefault
        {
            get { return IsPrivate.GetValueOrDefault(true); }
        }

        public DateTime CreatedTime
        {
            get { return Created; }
        }

        public bool NotificationsOptOutOrDefault
        {
            get { return NotificationsOptOut; }
        }

        /// <summary>
        /// Whether the member has logged in since the account was made (the provider sets the
        /// last login to the creation time).
        /// </summary>
        public bool LoggedInAtLeastOnce
        {
            get { return LastLoginDate > Created; }
        }

        /// <summary>
        /// The member's first and last names, else the user name.
        /// </summary>
        public string GetName()
        {
            string name = String.Format("{0} {1}", FirstName, LastName).Trim();
            return name.Length > 0 ? name : UserName;
        }

        /// <summary>
        /// How many comments the member wrote on media.
        /// </summary>
        public int GetTotalNumberOfMediaFeedback()
        {
            return MediaFeedbackManager.Instance.GetNumberOfFeedbackByUser(UserID);
        }

        /// <summary>
        /// How many media the member rated.
        /// </summary>
        public int GetTotalNumberOfMediaRating()
        {
            return MediaRatingManager.Instance.GetNumberOfRatingsByUser(UserID);
        }
    }
}
