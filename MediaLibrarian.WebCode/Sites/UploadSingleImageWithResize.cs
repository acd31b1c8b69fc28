using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PrinoRen;

namespace UserControls
{
    /// <summary>
    /// Uploads one image into a folder of the current site, ~/Upload/{SiteName}/{DestinationFolderName}/,
    /// under its name made safe for URLs with a random suffix; an image wider than MaxImageWidth
    /// also gets a smaller copy, which the HTML to show it displays, linked to the original.
    /// </summary>
    public partial class UploadSingleImageWithResize : UserControl
    {
        public const string UploadFolder = "~/Upload";
        public const string SmallerImageSuffix = "_small";
        public const int MaxImageWidth = 500;

        private static readonly string[] _imageExtensions = { ".jpg", ".jpeg", ".gif", ".png", ".bmp" };
        private static readonly object _imageUploadedKey = new object();

        public string DestinationFolderName { get; set; }

        public event EventHandler<ImageFileUploadedArgs> ImageUploaded
        {
            add { Events.AddHandler(_imageUploadedKey, value); }
            remove { Events.RemoveHandler(_imageUploadedKey, value); }
        }

        protected virtual void OnImageUploaded(ImageFileUploadedArgs args)
        {
            EventHandler<ImageFileUploadedArgs> handler = Events[_imageUploadedKey] as EventHandler<ImageFileUploadedArgs>;
            if (handler != null)
                handler(this, args);
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            HttpPostedFile postedFile = FileUpload1.PostedFile;
            if (postedFile == null || postedFile.ContentLength == 0)
            {
                labError.Text = TH.Translate(this, "Error_ChooseImage");
                return;
            }
            string extension = Path.GetExtension(postedFile.FileName).ToLowerInvariant();
            if (Array.IndexOf(_imageExtensions, extension) < 0)
            {
                labError.Text = TH.Translate(this, "Error_NotAnImage");
                return;
            }
            string folder = Server.MapPath(String.Format("{0}/{1}/{2}", UploadFolder, SiteHelper.GetCurrentSiteName(), DestinationFolderName));
            Directory.CreateDirectory(folder);
            string clientName = Path.GetFileNameWithoutExtension(postedFile.FileName.Substring(postedFile.FileName.LastIndexOfAny(new[] { '\\', '/' }) + 1));
            string fileName = Regex.Replace(clientName, "[^A-Za-z0-9_-]", "_") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension;
            string filePath = Path.Combine(folder, fileName);
            postedFile.SaveAs(filePath);
            OnImageUploaded(createArgs(filePath));
        }

        private ImageFileUploadedArgs createArgs(string filePath)
        {
            string rootOperatorFilePath = PathHelper.ConvertPhysicalPathToRootOperatorPath(filePath, Request.PhysicalApplicationPath);
            ImageFormat format = ImageHelper.GetImageFormat(filePath);
            string mimeType = ImageHelper.GetMIMEType(format);
            string smallerFilePath = null;
            using (Image image = Image.FromFile(filePath))
                if (image.Width > MaxImageWidth)
                {
                    smallerFilePath = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath) + SmallerImageSuffix + Path.GetExtension(filePath));
                    using (Bitmap resized = new Bitmap(MaxImageWidth, Math.Max(image.Height * MaxImageWidth / image.Width, 1)))
                    {
                        using (Graphics graphics = Graphics.FromImage(resized))
                        {
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            graphics.DrawImage(image, 0, 0, resized.Width, resized.Height);
                        }
                        resized.Save(smallerFilePath, format);
                    }
                }
            if (smallerFilePath == null)
                return new ImageFileUploadedArgs(filePath, rootOperatorFilePath, String.Format("<img src=\"{0}\" alt=\"\" />", ResolveUrl(rootOperatorFilePath)),
                    null, null, false, mimeType);
            string rootOperatorSmallerFilePath = PathHelper.ConvertPhysicalPathToRootOperatorPath(smallerFilePath, Request.PhysicalApplicationPath);
            return new ImageFileUploadedArgs(filePath, rootOperatorFilePath,
                String.Format("<a href=\"{0}\"><img src=\"{1}\" alt=\"\" /></a>", ResolveUrl(rootOperatorFilePath), ResolveUrl(rootOperatorSmallerFilePath)),
                smallerFilePath, rootOperatorSmallerFilePath, true, mimeType);
        }
    }
}
