using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PrinoRen
{
    /// <summary>
    /// Contains helper methods
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// The default format
        /// </summary>
        public static readonly ImageFormat DefaultImageFormat = ImageFormat.Jpeg;

        /// <summary>
        /// Converts bitmap data to array of bytes
        /// </summary>
        public static byte[] ConvertBitmapToByteArray(Bitmap bitmap, ImageFormat imageFormat)
        {
            // Null or empty paths get the Jpeg default rather than an exception.
            if (bitmap == null) throw new ArgumentNullException("bitmap");

            MemoryStream ms = new MemoryStream();
            // ToArray copies only the bytes written, so the array length equals the encoded image
            // size in the requested format.
            bitmap.Save(ms, imageFormat);
            return ms.ToArray();
        }

        /// <summary>
        /// Returns a string MIME type for a format.
        /// </summary>
        public static string GetMIMEType(ImageFormat format)
        {
            // The format name is lowercased, so ImageFormat.Png gives "image/png".
            return string.Format("image/{0}", format.ToString().ToLower());
        }

        /// <summary>
        /// Returns the inage format of a file by its extension
        /// </summary>
        public static ImageFormat GetImageFormat(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return DefaultImageFormat;

            // Lowercasing makes the match case-insensitive, so "photo.JPG" maps to Jpeg.
            string fileExtension = System.IO.Path.GetExtension(filePath).ToLower();

            switch (fileExtension)
            {
                case ".bmp": return ImageFormat.Bmp;
                case ".jpg":
                case ".jpeg": return ImageFormat.Jpeg; ;
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                default: return DefaultImageFormat;
            }
        }
    }
}
