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
using ImageHelper = PrinoRen.ImageHelper;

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

        /// <summary>
        /// Whether the uploaded image is kept beside its smaller copy (the default); otherwise the
        /// smaller copy replaces it.
        /// </summary>
        public bool KeepOriginal
        {
            get { return ViewState["KeepOriginal"] == null || (bool)ViewState["KeepOriginal"]; }
            set { ViewState["KeepOriginal"] = value; }
        }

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
            byte[] content = new byte[postedFile.ContentLength];
            postedFile.InputStream.Read(content, 0, content.Length);
            ImageFileUploadedArgs args = SaveImage(postedFile.FileName, content);
            if (args == null)
            {
                labError.Text = TH.Translate(this, "Error_NotAnImage");
                return;
            }
            OnImageUploaded(args);
        }

        /// <summary>
        /// Stores the image into the current site's folder; null when the file isn't an image.
        /// </summary>
        public ImageFileUploadedArgs SaveImage(string clientFileName, byte[] content)
        {
            if (clientFileName == null) throw new ArgumentNullException("clientFileName", "clientFileName can't be null");
            if (content == null) throw new ArgumentNullException("content", "content can't be null");
            string extension = Path.GetExtension(clientFileName).ToLowerInvariant();
            if (Array.IndexOf(_imageExtensions, extension) < 0 || !isImage(content))
                return null;
            string folder = Server.MapPath(String.Format("{0}/{1}/{2}", UploadFolder, SiteHelper.GetCurrentSiteName(), DestinationFolderName));
            Directory.CreateDirectory(folder);
            string clientName = Path.GetFileNameWithoutExtension(clientFileName.Substring(clientFileName.LastIndexOfAny(new[] { '\\', '/' }) + 1));
            string fileName = Regex.Replace(clientName, "[^A-Za-z0-9_-]", "_") + "_" + Guid.NewGuid().ToString("N").Substring(0, 8) + extension;
            string filePath = Path.Combine(folder, fileName);
            File.WriteAllBytes(filePath, content);
            return createArgs(filePath);
        }

        private static bool isImage(byte[] content)
        {
            try
            {
                using (Image.FromStream(new MemoryStream(content)))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private ImageFileUploadedArgs createArgs(string filePath)
        {
            string rootOperatorFilePath = PathHelper.ConvertPhysicalPathToRootOperatorPath(filePath, HttpRuntime.AppDomainAppPath);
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
            if (!KeepOriginal)
            {
                File.Delete(filePath);
                File.Move(smallerFilePath, filePath);
                return new ImageFileUploadedArgs(filePath, rootOperatorFilePath, String.Format("<img src=\"{0}\" alt=\"\" />", ResolveUrl(rootOperatorFilePath)),
                    null, null, true, mimeType);
            }
            string rootOperatorSmallerFilePath = PathHelper.ConvertPhysicalPathToRootOperatorPath(smallerFilePath, HttpRuntime.AppDomainAppPath);
            return new ImageFileUploadedArgs(filePath, rootOperatorFilePath,
                String.Format("<a href=\"{0}\"><img src=\"{1}\" alt=\"\" /></a>", ResolveUrl(rootOperatorFilePath), ResolveUrl(rootOperatorSmallerFilePath)),
                smallerFilePath, rootOperatorSmallerFilePath, true, mimeType);
        }
    }
}
