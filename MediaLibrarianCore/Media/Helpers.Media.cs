using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI;

namespace MediaLibrarianCore
{
    public static partial class Constants
    {
        /// <summary>
        /// The folder of the uploaded pictures: a folder a site, a folder a category in it.
        /// </summary>
        public const string ProductPicturesPath = "~/Upload/Media";
    }
}

namespace MediaLibrarianCore.Helpers
{
    public static partial class ConfigHelper
    {
        public static int DefaultNumberOfLatest
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfLatest", 8); }
        }

        public static int DefaultNumberOfMostViewed
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfMostViewed", 8); }
        }

        public static int DefaultNumberOfTopRated
        {
            get { return GetAppSettingOrDefaultInt("MediaLibrarian.DefaultNumberOfTopRated", 8); }
        }

        /// <summary>
        /// Single image uploads.
        /// </summary>
        public static partial class Upload
        {
            public static int MaxFileSizeInMB
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.Upload.MaxFileSizeInMB", 5); }
            }
        }

        public static partial class UploadPhotos
        {
            public static int MaxFileSizeInMB
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.UploadPhotos.MaxFileSizeInMB", 20); }
            }

            public static bool ShowThumbnailSizes
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.UploadPhotos.ShowThumbnailSizes", true); }
            }

            public static bool ShowSharpen
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.UploadPhotos.ShowSharpen", true); }
            }
        }

        public static partial class UploadAudio
        {
            public static int MaxFileSizeInMB
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.UploadAudio.MaxFileSizeInMB", 20); }
            }

            public static bool ShowDuration
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.UploadAudio.ShowDuration", true); }
            }
        }

        public static partial class UploadVideo
        {
            public static int MaxFileSizeInMB
            {
                get { return GetAppSettingOrDefaultInt("MediaLibrarian.UploadVideo.MaxFileSizeInMB", 100); }
            }

            public static bool ShowThumbnailSizes
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.UploadVideo.ShowThumbnailSizes", true); }
            }

            public static bool ShowDuration
            {
                get { return GetAppSettingOrDefaultBool("MediaLibrarian.UploadVideo.ShowDuration", true); }
            }
        }
    }

    public static partial class FileUtils
    {
        private static readonly string[] _imageExtensions = { ".jpg", ".jpeg", ".gif", ".png", ".bmp" };

        /// <summary>
        /// Whether the file name has a picture's extension and, when the file exists, it opens
        /// as a picture.
        /// </summary>
        public static bool IsImageFile(string filePath)
        {
            if (String.IsNullOrEmpty(filePath)) return false;
            if (Array.IndexOf(_imageExtensions, Path.GetExtension(filePath).ToLowerInvariant()) < 0)
                return false;
            if (!File.Exists(filePath))
                return true;
            try
            {
                using (Image.FromFile(filePath))
                    return true;
            }
            catch (OutOfMemoryException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public static double GetFileSizeInMB(string filePath)
        {
            return new FileInfo(filePath).Length / 1024d / 1024d;
        }

        /// <summary>
        /// The file name with every character but letters, digits, '_', '-' and '.' replaced by
        /// '_', so that it is safe in URLs.
        /// </summary>
        public static string ReplaceInvalidCharsInFileName(string fileName)
        {
            if (fileName == null) throw new ArgumentNullException("fileName", "fileName can't be null");
            return Regex.Replace(fileName, "[^A-Za-z0-9_.-]", "_");
        }

        /// <summary>
        /// The folder name with every character but letters, digits, '_' and '-' replaced.
        /// </summary>
        public static string ReplaceInvalidCharsInFolderName(string folderName, char replacement)
        {
            if (folderName == null) throw new ArgumentNullException("folderName", "folderName can't be null");
            return Regex.Replace(folderName, "[^A-Za-z0-9_-]", replacement.ToString());
        }

        /// <summary>
        /// "a.jpg" becomes "a_x7k.jpg" for a length of 3.
        /// </summary>
        public static string AddRandomStringToFileName(string fileName, int length)
        {
            if (fileName == null) throw new ArgumentNullException("fileName", "fileName can't be null");
            return Path.GetFileNameWithoutExtension(fileName) + "_" + TextHelper.GenerateRandomString(length) + Path.GetExtension(fileName);
        }
    }

    public static partial class ImageHelper
    {
        /// <summary>
        /// A copy of the image made smaller to fit into the size, keeping its proportions; a
        /// width or height of 0 doesn't limit that side, and a smaller image keeps its size.
        /// </summary>
        public static Image ResizeImage(Image image, int maxWidth, int maxHeight)
        {
            if (image == null) throw new ArgumentNullException("image", "image can't be null");
            double scale = 1;
            if (maxWidth > 0 && image.Width > maxWidth)
                scale = (double)maxWidth / image.Width;
            if (maxHeight > 0 && image.Height * scale > maxHeight)
                scale = (double)maxHeight / image.Height;
            var resized = new Bitmap(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
            using (Graphics graphics = Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, resized.Width, resized.Height);
            }
            return resized;
        }

        /// <summary>
        /// Sharpens the picture in place with a 3x3 kernel; the strength is a percentage of the
        /// differences to the neighbouring pixels added to each pixel.
        /// </summary>
        public static void SharpenImage(Bitmap bitmap, int strength)
        {
            if (bitmap == null) throw new ArgumentNullException("bitmap", "bitmap can't be null");
            int width = bitmap.Width, height = bitmap.Height;
            var rectangle = new Rectangle(0, 0, width, height);
            BitmapData data = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            try
            {
                var source = new byte[data.Stride * height];
                Marshal.Copy(data.Scan0, source, 0, source.Length);
                var target = (byte[])source.Clone();
                double weight = strength / 100d;
                for (int y = 1; y < height - 1; y++)
                    for (int x = 1; x < width - 1; x++)
                    {
                        int i = y * data.Stride + x * 4;
                        for (int channel = 0; channel < 3; channel++)
                        {
                            int c = i + channel;
                            double neighbours = source[c - 4] + source[c + 4] + source[c - data.Stride] + source[c + data.Stride];
                            double value = source[c] + weight * (4 * source[c] - neighbours);
                            target[c] = (byte)Math.Max(0, Math.Min(255, Math.Round(value)));
                        }
                    }
                Marshal.Copy(target, 0, data.Scan0, target.Length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }
    }

    public static partial class ClientScriptHelper
    {
        public const string JQueryJEditableScriptURL = "~/js/jquery.jeditable.js";
        public const string JQueryDragSortScriptURL = "~/js/jquery.dragsort.js";

        /// <summary>
        /// The jEditable plug-in of jQuery (register jQuery first).
        /// </summary>
        public static void RegisterJQueryJEditableInclude(Page page)
        {
            registerInclude(page, "JQueryJEditable", JQueryJEditableScriptURL);
        }

        /// <summary>
        /// The dragsort plug-in of jQuery (register jQuery first).
        /// </summary>
        public static void RegisterJQueryDragSort(Page page)
        {
            registerInclude(page, "JQueryDragSort", JQueryDragSortScriptURL);
        }
    }
}
