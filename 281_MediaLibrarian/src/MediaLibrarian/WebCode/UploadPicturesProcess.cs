/*
 * Picture upload process built on UploadProcess. It validates that uploads are images or .zip
 * archives, and it either stores a single image under a sanitized, randomized name or extracts an
 * archive. It also writes resized, sharpened and thumbnail copies next to the source files. Count
 * and size limits are checked against running totals; a false return means a limit was reached,
 * and the out list holds what was processed until then. CreateThumbnails chains ResizeImages and
 * SharpenImages, then deletes the intermediate resized files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Telerik.Web.UI;

namespace MediaLibrarian.WebCode
{
    public sealed class UploadPicturesProcess : UploadProcess
    {
        #region Consts

        public const int DefaultResizedImageWidth = 800;
        public const int DefaultResizedImageHeight = 600;
        public const string ZipExtension = ".zip";

        #endregion

        #region Properties

        /// <summary>
        /// The path is resolved through the current request's server object, so it needs an
        /// HttpContext.
        /// </summary>
        public override string UploadFolderPath
        {
            get { return HttpContext.Current.Server.MapPath(Constants.ProductPicturesPath); }
        }

        public override string DefaultMimeFileType
        {
            get { return "image/gif"; }
        }
        
        #endregion

        #region Public methods

        /// <summary>
        /// Create new images with enhanced sharpness.
        /// </summary>
        public List<string> SharpenImages(List<string> imageFilePaths)
        {
            // Null or empty input gives an empty list. Paths that are missing or are not images
            // are skipped silently.
            var ret = new List<string>();
            if (imageFilePaths == null || imageFilePaths.Count == 0)
                return ret;

            foreach (string imageFilePath in imageFilePaths)
            {
                if (File.Exists(imageFilePath) && IsImageFile(imageFilePath))
                {
                    var bitmap = new System.Drawing.Bitmap(imageFilePath);
                    try
                    {
                        ImageHelper.SharpenImage(bitmap, 22);
                        // Example: C:\pics\cat.jpg is saved as C:\pics\cat_Sharpened.jpg, and the
                        // source file is not overwritten.
                        var resizedFileName = string.Format("{0}_Sharpened{1}", Path.GetFileNameWithoutExtension(imageFilePath), Path.GetExtension(imageFilePath));
                        var resizedFilePath = Path.Combine(Path.GetDirectoryName(imageFilePath), resizedFileName);
                        bitmap.Save(resizedFilePath);
                        ret.Add(resizedFilePath);
                        bitmap.Dispose();
                    }
                    finally
                    {
                        if (bitmap != null)
                            bitmap.Dispose();
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates new images in the specified size with sharpness enhanced.
        /// </summary>
        public List<string> CreateThumbnails(IList<string> imageFilePaths, int thumbnailWidth, int thumbnailHeight)
        {
            var ret = new List<string>();
            if (imageFilePaths == null || imageFilePaths.Count == 0)
                return ret;

            List<string> resizedImageFilePaths;
            // No size limit is passed, so every existing image is resized. Example: cat.jpg at
            // 120x90 becomes cat_120x90_Thumb.jpg, then cat_120x90_Thumb_Sharpened.jpg.
            ResizeImages(imageFilePaths, thumbnailWidth, thumbnailHeight, "_Thumb", 0, null, out resizedImageFilePaths);
            ret = SharpenImages(resizedImageFilePaths);
            // Only the unsharpened resized copies are removed; the sharpened files in ret remain.
            DeleteFiles(resizedImageFilePaths);

            return ret;
        }

        /// <summary>
        /// Resizes images to newWidth and newHeight.
        /// </summary>
        /// <param name="newWidth">max width 0 means no constraint</param>
        /// <param name="newHeight">max height 0 means no constraint</param>
        public bool ResizeImages(IList<string> imageFilePaths, int newWidth, int newHeight, string newFileNameSuffix, int startSizeInMB, int? maxSizeInMB, out List<string> resizedImageFilePaths)
        {
            resizedImageFilePaths = new List<string>();
            if (imageFilePaths == null || imageFilePaths.Count == 0)
                return true;

            foreach (string imageFilePath in imageFilePaths)
            {
                if (File.Exists(imageFilePath) && IsImageFile(imageFilePath))
                {
                    // Example: photo.png with 800, 600 and suffix "_Big" gives
                    // photo_800x600_Big.png in the same folder.
                    var resizedFileName = string.Format("{0}_{1}x{2}{3}{4}", Path.GetFileNameWithoutExtension(imageFilePath), newWidth, newHeight, newFileNameSuffix, Path.GetExtension(imageFilePath));
                    var resizedFilePath = Path.Combine(Path.GetDirectoryName(imageFilePath), resizedFileName);
                    ResizeSingleImage(imageFilePath, resizedFilePath, newWidth, newHeight, false);

                    // Sizes are rounded to whole megabytes with Math.Round's default banker's
                    // rounding, so 2.5 MB counts as 2.
                    var resizedFileSizeInMB = (int)System.Math.Round(FileUtils.GetFileSizeInMB(resizedFilePath));
                    // The limit is compared with the total before this file is counted. When false
                    // is returned, this resized file stays on disk but is not listed. Trace: start
                    // 0, max 2, sizes 1 and 3. The first file passes at 0 and the total becomes 1;
                    // the second passes at 1 and the total becomes 4; a third file would stop,
                    // since 2 <= 4.
                    if (maxSizeInMB != null && maxSizeInMB.Value <= startSizeInMB)
                        return false;
                    resizedImageFilePaths.Add(resizedFilePath);
                    startSizeInMB += resizedFileSizeInMB;
                }
            }
            return true;
        }

        public bool UnzipOrSave(UploadedFile file, string dstFolderPath, int startNumberOfFiles, int? maxNumberOfFiles, out List<string> filePaths)
        {
            // Both arguments are required, and the destination folder is created if it is missing.
            if (file == null)
                throw new ArgumentNullException("file", "File to upload cannot be null!");
            if (string.IsNullOrEmpty(dstFolderPath))
                throw new ArgumentNullException("dstFolderPath", "Folder, in which the uploaded file is to be saved, cannot be null!");

            filePaths = new List<string>();

            if (!Directory.Exists(dstFolderPath))
                Directory.CreateDirectory(dstFolderPath);

            // Anything not recognised as an image is treated as an archive; ValidateFiles
            // restricts uploads to images or .zip files.
            if (IsImageFile(file.FileName))
            {
                // A single image needs room for one more file: with start 5 and max 5 it is
                // refused before saving.
                if (maxNumberOfFiles != null && maxNumberOfFiles.Value <= startNumberOfFiles)
                    return false;

                var fileName = FileUtils.ReplaceInvalidCharsInFileName(Path.GetFileName(file.FileName));
                // Invalid characters are replaced, and a random string is added to vary the stored
                // name.
                fileName = FileUtils.AddRandomStringToFileName(fileName, 2);

                var fullFilePath = Path.Combine(dstFolderPath, fileName);
                file.SaveAs(fullFilePath);

                filePaths.Add(fullFilePath);
            }
            else
            {
                // The whole archive is extracted first, and the limit is then applied to each
                // extracted path. Example: with start 3, max 5 and four entries, two paths are
                // listed and false is returned, while all four extracted files remain in the
                // folder.
                var paths = UnzipFile(file.InputStream, dstFolderPath, FileUtils.ReplaceInvalidCharsInFileName);
                foreach (var filePath in paths)
                {
                    if (maxNumberOfFiles != null && maxNumberOfFiles.Value <= startNumberOfFiles)
                        return false;
                    filePaths.Add(filePath);
                    startNumberOfFiles++;
                }
            }

            return true;
        }

        public override bool ValidateFiles(RadUpload radUpload, out string message)
        {
            // Base validation runs first, and its message is passed through unchanged when it
            // fails.
            if (!base.ValidateFiles(radUpload, out message))
                return false;

            foreach (UploadedFile file in radUpload.UploadedFiles)
            {
                // The extension is compared with ".zip" ignoring case. The first file that is
                // neither an archive nor an image sets the message and stops validation.
                var isZipFile = string.Compare(file.GetExtension(), ZipExtension, StringComparison.InvariantCultureIgnoreCase) == 0;
                if (!isZipFile && !IsImageFile(file.FileName))
                {
                    message = Resources.Processes.AllFilesAreExpectedToBePicturesOrArchives;
                    return false;
                }
            }
            return true;
        }
        
        #endregion
    }
}
