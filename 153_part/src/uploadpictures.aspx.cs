/*
 * Runs the picture upload page. On submit it validates the uploaded files, reads the media
 * category and the target image and thumbnail sizes, then handles each upload in turn. For each
 * upload it saves or unzips it under a folder for the site and category, resizes the images, makes
 * thumbnails, optionally sharpens them and records them as media. The originals are deleted after
 * resizing, and unsharpened copies are deleted after sharpening. The media-count and storage
 * limits are checked for each upload, and the gauges and success message are updated only when no
 * limit stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
using Telerik.Web.UI;

public partial class Admin_UploadPictures : BaseUploadPage {
    
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public override GaugesForUploadUserControl GaugesForUploadControl {
        get {
            return this.gaugesForUpload1;
        }
    }
    
    public override MediaLibrarian.WebCode.InlineMessageUserControl InlineMessageControl {
        get {
            return this.InlineMessage1;
        }
    }

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        RadUpload1.Culture = CultureInfo.CurrentUICulture;
        // The setting is in megabytes and the control takes bytes, so a setting of 5 gives 5 ×
        // 1024 × 1024 = 5,242,880.
        RadUpload1.MaxFileSize = ConfigHelper.UploadPhotos.MaxFileSizeInMB * 1024 * 1024;
        // The progress area and manager are shown only when IsCurrentTrustLevelHigh is true.
        RadProgressArea1.Visible = IsCurrentTrustLevelHigh;
        RadProgressArea1.Culture = CultureInfo.CurrentUICulture;
        RadProgressManager1.Visible = IsCurrentTrustLevelHigh;
        liThumbnailSize.Visible = ConfigHelper.UploadPhotos.ShowThumbnailSizes;
        liSharpen.Visible = ConfigHelper.UploadPhotos.ShowSharpen;
    }

    protected void btnUpload_Click(object sender, EventArgs e) {
        if (!this.Page.IsValid) {
            return;
        }

        UploadPicturesProcess process = new UploadPicturesProcess();
        string validationMessage = null;
        bool filesValid = process.ValidateFiles(RadUpload1, out validationMessage);
        // The message is assigned even when the files pass, and the text appended at the end of
        // the method is added after it.
        InlineMessage1.Text = validationMessage;
        if (!filesValid) {
            return;
        }

        MediaLibrarianCore.MediaCategory category = MediaCategory1.GetMediaCategory();
        if (category == null) {
            // A missing category throws instead of showing an inline message.
            throw new InvalidOperationException(TH.Translate(this, "Error_MediaCategoryRequired"));
        }

        int imageWidth = 0, imageHeight = 0;
        // The out values from GetImageSizeFromDropDown become the resize targets, and the same
        // width and height are later stored on the media objects.
        GetImageSizeFromDropDown(ddImageSize, 800, 600, out imageWidth, out imageHeight);
        int thumbnailWidth = 0, thumbnailHeight = 0;
        GetImageSizeFromDropDown(ddThumbnailSize, 105, 79, out thumbnailWidth, out thumbnailHeight);

        List<string> savedFiles = null;
        List<string> resizedFiles = null;
        foreach (UploadedFile file in RadUpload1.UploadedFiles) {
            string siteFolder = Path.Combine(process.UploadFolderPath, SiteHelperObject.SiteName);
            if (!Directory.Exists(siteFolder)) {
                Directory.CreateDirectory(siteFolder);
            }
            // The category name is passed through ReplaceInvalidCharsInFolderName with '_' before
            // it is used as a folder name.
            string categoryFolder = Path.Combine(siteFolder, FileUtils.ReplaceInvalidCharsInFolderName(category.Name, '_'));

            // savedFiles and resizedFiles are passed as out and reused on every pass, so each step
            // works on the output of the step before it for the current upload.
            bool withinMediaLimit = process.UnzipOrSave(file, categoryFolder, GetStartMediaCountValue(), GetMaximumMediaValue(), out savedFiles);
            bool withinStorageLimit = process.ResizeImages(savedFiles, imageWidth, imageHeight, "", GetStartStorageSizeValue(), GetMaximumStorageSizeValue(), out resizedFiles);
            List<string> thumbnails = process.CreateThumbnails(resizedFiles, thumbnailWidth, thumbnailHeight);

            if (cbSharpen.Checked) {
                List<string> sharpenedFiles = process.SharpenImages(resizedFiles);
                // The unsharpened resized files are deleted, and the list is swapped so the media
                // objects point at the sharpened files.
                process.DeleteFiles(resizedFiles);
                resizedFiles = sharpenedFiles;
            }
            // The saved originals are removed whether or not sharpening ran.
            process.DeleteFiles(savedFiles);

            Collection<Media> mediaObjects = process.CreateMediaObjects(resizedFiles, thumbnails, MediaType.Picture, category, SiteHelperObject.SiteObject, category.IsPublic, imageWidth, imageHeight, true);
            if (mediaObjects != null && mediaObjects.Count > 0) {
                // One notification is queued for each upload that produces at least one media
                // object.
                NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, SiteHelperObject.SiteName);
            }

            // The limits are checked after the media objects are created, so the upload that
            // crossed a limit is still recorded. Any later uploads are skipped, and the gauges and
            // success text are not updated.
            if (!withinMediaLimit) {
                HandleTooManyFiles();
                return;
            }
            if (!withinStorageLimit) {
                HandleStorageExceeded();
                return;
            }
        }

        UpdateGauges();
        InlineMessage1.Type = MediaLibrarian.WebCode.InlineMessageType.Info;
        // If the control rejected any files, a partial-success message is appended instead of the
        // full success text.
        if (RadUpload1.InvalidFiles.Count > 0) {
            InlineMessage1.Append(TH.Translate(this, "Text_RestOfFilesOK"));
            return;
        }
        InlineMessage1.Append(TH.Translate("CommonStrings", "UploadSuccessful"));
    }
}
