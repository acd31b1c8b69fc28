/*
 * Code-behind for an ASP.NET Web Forms page that takes audio files from a Telerik RadUpload, saves
 * each into a folder named after the current site, and records a Media entry for each one. OnInit
 * sets up the upload and progress controls and which form fields are shown. btnUpload_Click
 * validates the page, the files and the category. Then, for each file, it checks the media-count
 * limit, saves the file, checks the storage limit, saves the category and Media record, and queues
 * a NewMedia notification. SubscriptionCheck sends sites whose plan excludes audio to the
 * subscribe page.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Telerik.Web.UI;

public partial class Admin_UploadAudio : BaseUploadPage
{
    #region Properties

    /// <summary>
    /// Hides the inherited Profile with the same object cast to the generated ProfileCommon type.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon) Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    /// <summary>
    /// Hands the page's own message control to the base class so shared upload code can write to
    /// it.
    /// </summary>
    public override InlineMessageUserControl InlineMessageControl
    {
        get { return InlineMessage1; }
    }

    public override GaugesForUploadUserControl GaugesForUploadControl
    {
        get { return gaugesForUpload1; }
    }

    #endregion

    #region Events

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);

        // The progress area and manager are shown only at high trust level; otherwise the upload
        // runs without them.
        RadProgressArea1.Visible = IsCurrentTrustLevelHigh;
        RadProgressArea1.Culture = CultureInfo.CurrentUICulture;
        RadProgressManager1.Visible = IsCurrentTrustLevelHigh;

        RadUpload1.ControlObjectsVisibility = ControlObjectsVisibility.None;
        // The configured limit is in megabytes and RadUpload expects bytes, so 10 MB becomes
        // 10*1024*1024 = 10485760.
        RadUpload1.MaxFileSize = ConfigHelper.UploadAudio.MaxFileSizeInMB*1024*1024;
        RadUpload1.Culture = CultureInfo.CurrentUICulture;

        liDuration.Visible = ConfigHelper.UploadAudio.ShowDuration;
        // The public/private checkbox is shown only when the site requires login.
        liIsPublic.Visible = SiteHelperObject.SiteObject.RequiresLogin();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    #endregion

    #region UI Events

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        #region Validate

        // Returning here also protects the int.Parse calls below, as long as the duration range
        // validators have passed.
        if (!Page.IsValid)
        {
            return;
        }

        var uploadObject = new UploadAudioProcess();

        string fileValidationMessage;
        bool filesAreValid = uploadObject.ValidateFiles(RadUpload1, out fileValidationMessage);
        // The validation text is assigned even on success, so the success message at the end is
        // appended after it.
        InlineMessage1.Text = fileValidationMessage;
        if (!filesAreValid)
        {
            return;
        }

        MediaCategory mediaCategory = MediaCategory1.GetMediaCategory();
        if (mediaCategory == null)
        {
            // A missing category throws instead of showing an inline message.
            throw new InvalidOperationException(TH.Translate(this, "Error_ValidMediaCategoryRequired"));
        }
        
        #endregion

        for (int i = 0; i < RadUpload1.UploadedFiles.Count; i++)
        {
            #region Check max media count / max storage size limits

            // media count limit
            int startMediaCount = GetStartMediaCountValue();
            int? maximumMedia = GetMaximumMediaValue();
            // Counts are read again on every pass, so the limit stops the loop partway. Files
            // saved earlier are kept, while UpdateGauges and the success message are skipped.
            if (maximumMedia != null && maximumMedia.Value <= startMediaCount)
            {
                HandleTooManyFiles();
                return;
            }

            #endregion

            #region Save file

            UploadedFile file = RadUpload1.UploadedFiles[i];

            // create directory if it doesn't exist
            string uploadPath = Path.Combine(uploadObject.UploadFolderPath, SiteHelperObject.SiteName);
            if (!Directory.Exists(uploadPath))
            {
                Directory.CreateDirectory(uploadPath);
            }

            // rename file
            string newFileName = txtAudioName.Text + "_" + TextHelper.GenerateRandomString(4) + file.GetExtension();
            // Every file shares the typed title, so the four random characters are the only thing
            // that tells the names apart before invalid characters are replaced.
            newFileName = FileUtils.ReplaceInvalidCharsInFileName(newFileName);

            // combine path
            string newPath = Path.Combine(uploadPath, newFileName);
            
            file.SaveAs(newPath);

            #endregion

            #region Check max media count / max storage size limits

            // storage size limit
            int startStorageSize = GetStartStorageSizeValue();
            int? maximumStorageSize = GetMaximumStorageSizeValue();
            // Size is rounded to whole megabytes: 2.6 MB adds 3, and 0.4 MB adds 0. The check
            // comes after SaveAs.
            startStorageSize += (int) Math.Round((file.InputStream.Length/1024d/1024d));
            // Reaching the limit exactly counts as exceeded.
            if (maximumStorageSize != null && maximumStorageSize.Value <= startStorageSize)
            {
                HandleStorageExceeded();
                return;
            }

            #endregion

            #region Generate thumbnail and save record

            // Every audio record uses the same fixed thumbnail.
            string thumbnailPath = "~/Pictures/AudioThumb.jpg";

            Media media = uploadObject.CreateMediaObject(newPath, thumbnailPath, MediaType.Audio, mediaCategory,
                SiteHelperObject.SiteObject, cbAudioIsPublic.Checked, null, null, false);

            media.Description = txtAudioDescription.Text;
            media.Title = txtAudioName.Text;

            int durationMinutes = 0;
            int durationSeconds = 0;
            if (txtDurationMinutes.Text.Length > 0)
            {
                durationMinutes = int.Parse(txtDurationMinutes.Text);
            }
            if (txtDurationSeconds.Text.Length > 0)
            {
                durationSeconds = int.Parse(txtDurationSeconds.Text);
            }
            if (durationMinutes > 0 || durationSeconds > 0)
            {
                // For example, 3 minutes and 15 seconds gives 195. Duration is left unset when
                // both fields are empty or zero.
                media.Duration = (durationMinutes * 60) + durationSeconds;
            }

            // The category is tied to the current site and saved before the media that refers to
            // it.
            mediaCategory.SiteObject = SiteHelperObject.SiteObject;

            MediaCategoryManager.Instance.Save(mediaCategory);
            MediaManager.Instance.Save(media, true);

            // notify command queue
            NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, SiteHelperObject.SiteName);

            #endregion
        }

        UpdateGauges();

        InlineMessage1.Type = InlineMessageType.Info;
        InlineMessage1.Append(TH.Translate("CommonStrings", "UploadSuccessful"));
    }

    #endregion

    protected override void SubscriptionCheck(SubscriptionLevel subscriptionLevel)
    {
        base.SubscriptionCheck(subscriptionLevel);

        if (subscriptionLevel != null && !subscriptionLevel.IncludeAudio)
        {
            // SubscriptionNoLimits being null or false both lead to the redirect; only true skips
            // it.
            if (SiteHelperObject.SiteObject.SubscriptionNoLimits != true)
            {
                RedirectToSubscribe(TH.Translate(this, "Text_SubscriptionWithNoAudio"), true, false);
            }
        }
    }
}
