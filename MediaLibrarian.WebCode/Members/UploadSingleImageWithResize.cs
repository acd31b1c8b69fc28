using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Image = System.Drawing.Image;
using ImageHelper = PrinoRen.ImageHelper;

namespace UserControls
{
    /// <summary>
    /// Uploads one image into the site's storage and resizes it to fit ResizedImageMaxSize;
    /// with KeepOriginal the uploaded file is kept too and the resized one is the smaller image.
    /// Raises ImageUploaded with the stored files.
    /// </summary>
    public class UploadSingleImageWithResize : System.Web.UI.UserControl
    {
        public const string StorageFolderFormat = "~/Storage/{0}/Images/";
        public const int ResizedImageMaxSize = 150;

        protected FileUpload fuImage;
        protected Button btnUpload;
        protected Label labError;

        public bool KeepOriginal { get; set; }

        public event EventHandler<ImageFileUploadedArgs> ImageUploaded;

        protected virtual void OnImageUploaded(ImageFileUploadedArgs e)
        {
            if (ImageUploaded != null)
                ImageUploaded(this, e);
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            labError.Text = String.Empty;
            if (!fuImage.HasFile)
                return;
            ImageFileUploadedArgs args = SaveImage(fuImage.FileName, fuImage.FileBytes);
            if (args == null)
            {
                labError.Text = TH.Translate("UploadSingleImageWithResize", "Error_NotAnImage");
                return;
            }
            OnImageUploaded(args);
        }

        /// <summary>
        /// Stores the image of the file into the current site's storage; null when the content is
        /// no image.
        /// </summary>
        public ImageFileUploadedArgs SaveImage(string fileName, byte[] content)
        {
            if (fileName == null) throw new ArgumentNullException("fileName", "fileName can't be null");
            if (content == null) throw new ArgumentNullException("content", "content can't be null");
            Image image;
            try
            {
                image = Image.FromStream(new MemoryStream(content));
            }
            catch (ArgumentException)
            {
                return null;
            }
            using (image)
            {
                string folder = String.Format(StorageFolderFormat, SiteHelper.GetCurrentSiteName() ?? SiteHelper.RootSiteName);
                Directory.CreateDirectory(Server.MapPath(folder));
                string extension = Path.GetExtension(fileName).ToLowerInvariant();
                string name = Guid.NewGuid().ToString("N");
                string resizedPath = folder + name + (KeepOriginal ? "_small" : String.Empty) + extension;
                bool wasResized = saveResized(image, Server.MapPath(resizedPath));
                string mimeType = ImageHelper.GetMIMEType(ImageHelper.GetImageFormat(fileName));
                if (!KeepOriginal)
                    return new ImageFileUploadedArgs(Server.MapPath(resizedPath), resizedPath, accessHtml(resizedPath), null, null, wasResized, mimeType);

                string originalPath = folder + name + extension;
                File.WriteAllBytes(Server.MapPath(originalPath), content);
                return new ImageFileUploadedArgs(Server.MapPath(originalPath), originalPath, accessHtml(originalPath),
                    Server.MapPath(resizedPath), resizedPath, wasResized, mimeType);
            }
        }

        private string accessHtml(string path)
        {
            return String.Format("<img src=\"{0}\" alt=\"\" />", HttpUtility.HtmlAttributeEncode(ResolveUrl(path)));
        }

        /// <summary>
        /// Saves the image scaled down to fit ResizedImageMaxSize (as it is when smaller); whether
        /// it was scaled.
        /// </summary>
        private static bool saveResized(Image image, string physicalPath)
        {
            double scale = Math.Min(1.0, (double)ResizedImageMaxSize / Math.Max(image.Width, image.Height));
            var size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
            using (var resized = new Bitmap(size.Width, size.Height))
            {
                using (Graphics graphics = Graphics.FromImage(resized))
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(image, 0, 0, size.Width, size.Height);
                }
                resized.Save(physicalPath, ImageHelper.GetImageFormat(physicalPath));
            }
            return scale < 1.0;
        }
    }
}
