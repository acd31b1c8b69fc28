/*
 * Code-behind for a video upload page: it sets up the upload controls for the current trust level
 * and site settings, then turns each uploaded file into a saved Media record. For each file, the
 * click handler checks the media-count and storage quotas, saves the file under a folder for the
 * site, and builds a thumbnail. Under high trust the thumbnail is extracted from the video;
 * otherwise it comes from a separate image upload. A video icon is then stamped on the thumbnail,
 * and the media is saved and a notification queued. Messages from every step accumulate in
 * InlineMessage1, which the base page also reaches through InlineMessageControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
using System.IO;
using Telerik.Web.UI;

public partial class Admin_UploadVideos : BaseUploadPage
{
    #region External Properties

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Exposes this page's message control to BaseUploadPage, so shared upload logic writes to the
    /// same message area as this page.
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

    /// <summary>
    /// The progress controls appear only under high trust. The manual thumbnail field appears only
    /// when trust is not high, because high trust extracts thumbnails from the video itself.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        this.RadProgressArea1.Visible = this.IsCurrentTrustLevelHigh;
        this.RadProgressArea1.Culture = System.Globalization.CultureInfo.CurrentUICulture;
        this.RadProgressManager1.Visible = this.IsCurrentTrustLevelHigh;
        this.liUploadThumbnail.Visible = !this.IsCurrentTrustLevelHigh;

        this.RadUpload1.ControlObjectsVisibility = ControlObjectsVisibility.None;
        // The configured megabytes are converted to bytes, so a setting of 50 gives 52,428,800.
        this.RadUpload1.MaxFileSize = ConfigHelper.UploadVideo.MaxFileSizeInMB * 1024 * 1024;
        this.RadUpload1.Culture = System.Globalization.CultureInfo.CurrentUICulture;

        this.liThumbnailSizes.Visible = ConfigHelper.UploadVideo.ShowThumbnailSizes;
        this.liDuration.Visible = ConfigHelper.UploadVideo.ShowDuration;

        // The thumbnail panel is hidden when neither of its two items is shown, so an empty
        // section is not rendered.
        if (this.liUploadThumbnail.Visible == false && this.liThumbnailSizes.Visible == false)
        {
            this.panelThumbnail.Visible = false;
        }

        // The public/private choice is offered only on sites that require login.
        this.liIsPublic.Visible = SiteHelperObject.SiteObject.RequiresLogin() == true;
    }


    protected void btnUpload_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid == false)
        {
            return;
        }
        UploadVideosProcess uploadVideosProcess = new UploadVideosProcess();
        string message;
        bool success = uploadVideosProcess.ValidateFiles(this.RadUpload1, out message);
        // The validation message is shown whether or not validation passed, and the success text
        // later is appended after it.
        InlineMessage1.Text = message;
        if (success == false)
        {
            return;
        }

        MediaCategory mediaCategory = this.MediaCategory1.GetMediaCategory();
        if (mediaCategory == null)
        {
            throw new InvalidOperationException(TH.Translate(this, "Error_ValidMediaCategoryRequired"));
        }

        // The quotas are read again for every file. An early return skips UpdateGauges and the
        // success message, but files already processed in this loop stay saved.
        for (int i = 0; i < this.RadUpload1.UploadedFiles.Count; i++)
        {
            int startMediaCount = GetStartMediaCountValue();
            int? maximumMedia = GetMaximumMediaValue();

            if (maximumMedia.HasValue && (maximumMedia.Value <= startMediaCount))
            {
                HandleTooManyFiles();
                return;
            }

            UploadedFile uploadedFile = this.RadUpload1.UploadedFiles[i];
            string baseTargetFolderPath = Path.Combine(uploadVideosProcess.UploadFolderPath, this.SiteHelperObject.SiteName);
            if (Directory.Exists(baseTargetFolderPath) == false)
            {
                Directory.CreateDirectory(baseTargetFolderPath);
            }

            // The name is the entered title, an underscore, four random characters and the
            // original extension, for example "clip_ab12.mp4", with invalid characters then
            // replaced.
            string videoFileName = txtVideoName.Text + "_" + TextHelper.GenerateRandomString(4) + uploadedFile.GetExtension();
            videoFileName = MediaLibrarianCore.Helpers.FileUtils.ReplaceInvalidCharsInFileName(videoFileName);
            string targetFilePath = Path.Combine(baseTargetFolderPath, videoFileName);
            uploadedFile.SaveAs(targetFilePath);

            // The size is rounded to whole megabytes, so 1.4 MB counts as 1 and 0.4 MB counts as
            // 0. With a maximum of 100 and 99 already used, a 1 MB file reaches 100 and stops the
            // upload.
            int tempsize = (int)Math.Round(uploadedFile.InputStream.Length / 1024d / 1024d);
            int startStorage = GetStartStorageSizeValue();
            int? maximumStorageValue = GetMaximumStorageSizeValue();
            startStorage = startStorage + tempsize;

            if (maximumStorageValue.HasValue && maximumStorageValue.Value <= startStorage)
            {
                HandleStorageExceeded();
                return;
            }

            int width;
            int height;
            // The values 105 and 79 are passed to the dropdown reader as default dimensions.
            this.GetImageSizeFromDropDown(this.ddThumbnailSize, 105, 79, out width, out height);

            // The thumbnail goes next to the video, for example "clip_ab12_105x79_thumb.jpg".
            string thumbnailFileName = string.Format("{0}_{1}x{2}{3}.jpg", Path.GetFileNameWithoutExtension(targetFilePath), width, height, "_thumb");
            string thumbnailFile = Path.Combine(Path.GetDirectoryName(targetFilePath), thumbnailFileName);

            bool thumbnailSaved = this.SaveVideoThumbnail(uploadVideosProcess, targetFilePath, thumbnailFile, width, height);
            // The icon is stamped only on a thumbnail that actually exists.
            if (thumbnailSaved == true)
            {
                SuperimposeIcon(thumbnailFile, uploadVideosProcess);
            }

            Media tempMedia = uploadVideosProcess.CreateMediaObject(targetFilePath, thumbnailFile, MediaType.Video, mediaCategory, this.SiteHelperObject.SiteObject, cbVideoIsPublic.Checked, 640, 480, false);
            tempMedia.Description = txtVideoDescription.Text;
            tempMedia.Title = txtVideoName.Text;

            int minutes = 0;
            int seconds = 0;

            // An empty box counts as zero. Page.IsValid was checked at the top, with range
            // validators on both boxes.
            if (txtDurationMinutes.Text.Length > 0)
            {
                minutes = int.Parse(txtDurationMinutes.Text);
            }
            if (txtDurationSeconds.Text.Length > 0)
            {
                seconds = int.Parse(txtDurationSeconds.Text);
            }

            // The duration is stored in seconds only when either part is positive, so 2 minutes
            // and 5 seconds gives 125.
            if (minutes > 0 || seconds > 0)
            {
                tempMedia.Duration = minutes * 60 + seconds;
            }

            // The category is tied to the current site and saved before the media that references
            // it.
            mediaCategory.SiteObject = this.SiteHelperObject.SiteObject;
            MediaCategoryManager.Instance.Save(mediaCategory);
            MediaManager.Instance.Save(tempMedia, true);
            // One notification is queued per uploaded file.
            NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, this.SiteHelperObject.SiteName);
        }

        UpdateGauges();

        InlineMessage1.Type = InlineMessageType.Info;
        this.InlineMessage1.Append(TH.Translate("CommonStrings", "UploadSuccessful"));
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A failure while stamping the icon is reported inline rather than thrown, so the rest of the
    /// upload continues with an unmarked thumbnail.
    /// </summary>
    private void SuperimposeIcon(string imageFilePath, UploadProcess uploadProcess)
    {
        if (string.IsNullOrEmpty(imageFilePath))
        {
            throw new ArgumentNullException("imageFilePath");
        }
        if (uploadProcess == null)
        {
            throw new ArgumentNullException("uploadProcess");
        }

        try
        {
            uploadProcess.SuperimposeImage(imageFilePath, uploadProcess.GetIconFilePath(MediaType.Video));
        }
        catch (Exception ex)
        {
            this.InlineMessage1.Append(TH.Translate(this, "Error_ProblemSuperimposingVideoIcon") + " " + ex.Message);
        }
    }


    /// <returns>true if the thumbnail was saved successfully, false otherwise.</returns>
    private bool SaveVideoThumbnail(UploadVideosProcess uploadVideoProcess, string videoFilePath, string thumbnailFilePath, int thumbnailWidth, int thumbnailHeight)
    {
        if (string.IsNullOrEmpty(thumbnailFilePath))
        {
            throw new ArgumentNullException("thumbnailFilePath");
        }
        if (uploadVideoProcess == null)
        {
            throw new ArgumentNullException("uploadVideoProcess");
        }
        if (this.IsCurrentTrustLevelHigh == true && string.IsNullOrEmpty(videoFilePath))
        {
            throw new ArgumentException("videoFilePath can not be null or empty for when saving video thumbnails in high trust level application.");
        }

        if (thumbnailWidth <= 0)
        {
            thumbnailWidth = 105;
        }

        if (thumbnailHeight <= 0)
        {
            thumbnailHeight = 79;
        }


        if (this.IsCurrentTrustLevelHigh == true)
        {
            // extract thumbnail from video.
            string message = string.Empty;
            // A failed extraction adds the process message to the page and returns false, and the
            // caller then skips the icon step.
            bool thumbnailSaved = uploadVideoProcess.SaveThumbnailFromVideo(videoFilePath, thumbnailFilePath, thumbnailWidth, thumbnailHeight, out message);
            if (thumbnailSaved == false)
            {
                this.InlineMessage1.Append(TH.Translate(this, "Error_ProblemsWhileSavingThumbnail") + " " + message);
            }

            return thumbnailSaved;
        }
        else
        {
            // low trust level. Retrieve thumbnail from upload dialog..
            try
            {
                // Returns false without a message when no image was supplied, so a video can be
                // saved without a thumbnail.
                UploadedFile uploadedFile = this.uploadThumbnail.GetUploadedFile();
                if (uploadedFile == null)
                {
                    return false;
                }

                // The uploaded image overwrites any file at the target path and is then resized in
                // place to the requested size.
                uploadedFile.SaveAs(thumbnailFilePath, true);
                uploadVideoProcess.ResizeSingleImage(thumbnailFilePath, thumbnailFilePath, thumbnailWidth, thumbnailHeight, true);

                return true;
            }
            catch (Exception ex)
            {
                this.InlineMessage1.Append(TH.Translate(this, "Error_ProblemsWhileSavingThumbnail") + " " + ex.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// When a subscription level is present and excludes videos, the user is sent to the subscribe
    /// page, unless the site is flagged as having no limits. A null level skips this extra check.
    /// </summary>
    protected override void SubscriptionCheck(SubscriptionLevel subscriptionLevel)
    {
        base.SubscriptionCheck(subscriptionLevel);
        if (subscriptionLevel != null && subscriptionLevel.IncludeVideos == false)
        {
            if (this.SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false) == false)
            {
                this.RedirectToSubscribe(TH.Translate(this, "Text_SubscriptionWithoutVideo"), true, false);
            }
        }
    }    
    #endregion
}
