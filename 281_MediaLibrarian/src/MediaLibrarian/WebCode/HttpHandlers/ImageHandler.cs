/*
 * Serves images over HTTP, either from an embedded resource looked up by key and always written as
 * PNG, or from a file under the site mapped from a virtual path in the query string. A file must
 * exist and open as an image, otherwise a fixed placeholder GIF is sent. ICO files are converted
 * to GIF, and other files are streamed with a content type built from their extension. Static
 * events report each file request as it starts, succeeds or fails, passing the path as the sender.
 * The static helpers build and parse URLs that point at this handler.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

using MediaLibrarian.WebCode.Resources;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode.HttpHandlers
{
    public class ImageHandler : IHttpHandler
    {
        /// <summary>
        /// The handler keeps no per-request data in fields, so one instance can serve many
        /// requests; the events are static and shared.
        /// </summary>
        public bool IsReusable { get { return true; } }

        public static class Parameters
        {
            public const String ImagePath = "imagepath";
            public const String ResourceKey = "rkey";
            public const String NoCache = "nocache";
        }

        public void ProcessRequest(HttpContext context)
        {
            var imageParameter = context.Request.QueryString[Parameters.ImagePath];
            var imageResourceKey = context.Request.QueryString[Parameters.ResourceKey];

            // With neither parameter the response gets no output at all, not even the placeholder.
            if (String.IsNullOrEmpty(imageParameter) && String.IsNullOrEmpty(imageResourceKey))
                return;

            // Both branches can run for one request; a key that yields no bitmap writes nothing
            // here and processing goes on.
            if(!String.IsNullOrEmpty(imageResourceKey))
            {
                var imageFromResource = Images.ResourceManager.GetObject(imageResourceKey) as Bitmap;
                if (imageFromResource != null)
                {
                    setCaching(context);
                    handleResourceFile(context.Response, imageFromResource);
                }
            }

            if(!String.IsNullOrEmpty(imageParameter))
            {
                OnServing(imageParameter);
                try
                {
                    var imageFilePath = context.Server.MapPath(imageParameter);

                    // Decoding the file is the test, so a file with an image extension but
                    // unreadable content is also answered with the placeholder.
                    if (!File.Exists(imageFilePath) || !isImageFile(imageFilePath))
                    {
                        OnBadRequest(imageParameter);
                        TransmitEmptyImage(context);
                        return;
                    }

                    setCaching(context);
                    handlePhysicalFile(context.Response, imageFilePath);
                    OnServed(imageParameter);
                }
                catch (Exception)
                {
					// Any failure in mapping, checking or sending, such as a path that MapPath
					// refuses, is reported as a bad request and answered with the placeholder.
					OnBadRequest(imageParameter);
                    TransmitEmptyImage(context);
                    return;
                }

            }

        }

        /// <summary>
        /// GDI+ throws OutOfMemoryException or ArgumentException for files it cannot read as
        /// images; any other exception reaches the catch in ProcessRequest.
        /// </summary>
        private static bool isImageFile(string imageFilePath)
        {
            try
            {
                using (Image.FromFile(imageFilePath, true))
                {
                    return true;
                }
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

        private void setCaching(HttpContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            bool noCache;
            // A missing or unparsable nocache value leaves noCache false, so responses default to
            // public caching for one year.
            Boolean.TryParse(context.Request.QueryString[Parameters.NoCache], out noCache);
            if (noCache)
            {
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            }
            else
            {
                context.Response.Cache.SetCacheability(HttpCacheability.Public);
                context.Response.Cache.SetExpires(DateTime.Now.AddYears(1));
            }
        }

        private void handleResourceFile(HttpResponse response, Bitmap imageFromResource)
        {
            if (response == null) throw new ArgumentNullException("response");
            if (imageFromResource == null) throw new ArgumentNullException("imageFromResource");

            response.ContentType = ImageHelper.ContentTypePNG;
            imageFromResource.Save(response.OutputStream, ImageFormat.Png);
        }

        private void handlePhysicalFile(HttpResponse response, string imageFilePath)
        {
            if (response == null) throw new ArgumentNullException("response");
            if (String.IsNullOrEmpty(imageFilePath)) throw new ArgumentNullException("imageFilePath");

            // Takes the text after the last dot; a path with no dot gives LastIndexOf -1, so the
            // substring starts at 0 and the whole path is taken as the extension.
            var fileExtension = imageFilePath.Substring(imageFilePath.LastIndexOf(".") + 1);

            if (String.Compare(fileExtension, TextHelper.Ico, true) == 0)
            {
                handleIco(response, imageFilePath);
                return;
            }

            // Other extensions are appended to the generic image type, so png gives
            // ContentTypeImage followed by "png".
            if (String.Compare(fileExtension, TextHelper.Jpg, true) == 0)
                response.ContentType = ImageHelper.ContentTypeJPG;
            else
                response.ContentType = ImageHelper.ContentTypeImage + fileExtension;

            response.TransmitFile(imageFilePath);
        }

        private void handleIco(HttpResponse response, string imageFilePath)
        {
            if (response == null) throw new ArgumentNullException("response");

            // The icon is re-encoded as GIF in memory and sent as bytes instead of streaming the
            // file itself.
            using (var ico = Image.FromFile(imageFilePath, true))
            {
                using (var ms = new MemoryStream())
                {
                    ico.Save(ms, ImageFormat.Gif);
                    response.ContentType = ImageHelper.ContentTypeGIF;
                    response.BinaryWrite(ms.ToArray());
                }
            }
        }

        private void TransmitEmptyImage(HttpContext context)
        {
            context.Response.ContentType = ImageHelper.ContentTypeGIF;
            context.Response.TransmitFile(context.Server.MapPath("/resources/images/None.gif"));
        }

		/// <summary>
		/// Raised before the file check; subscribers receive the requested path as the sender and
		/// empty event args, for every instance of the handler.
		/// </summary>
		public static event EventHandler<EventArgs> Serving;
		private static void OnServing(String file)
		{
			if (Serving != null)
				Serving(file, EventArgs.Empty);
		}
		
		public static event EventHandler<EventArgs> Served;
		private static void OnServed(String file)
		{
			if (Served != null)
				Served(file, EventArgs.Empty);
		}
		
		public static event EventHandler<EventArgs> BadRequest;
		private static void OnBadRequest(String file)
		{
			if (BadRequest != null)
				BadRequest(file, EventArgs.Empty);
		}
        public static string ResolveImagePath(String imagePath, bool cache)
        {
            // The path is URL-encoded so it stays a single query value; "/a b.png" becomes
            // imagepath=%2fa+b.png.
            var returnValue = string.Format("{0}?imagepath={1}", URLs.Storage.ImageHandlerURL, HttpUtility.UrlEncode(imagePath)); ;
            // When caching is not wanted, the nocache value comes from the DisableCache setting,
            // so setCaching turns caching off only if that setting reads as true.
            if (!cache)
                returnValue += string.Format("&nocache={0}", ApplicationSettings.PublicSite.DisableCache);

            return returnValue;
        }

        public static string ExtractImagePath(string imageUrl)
        {
            if (String.IsNullOrEmpty(imageUrl))
                return imageUrl;

            var imagePathParam = "imagepath=";
            // Decodes everything after the first "imagepath="; with no such marker IndexOf gives
            // -1, so the substring starts at index 9.
            return HttpUtility.UrlDecode(imageUrl.Substring(imageUrl.IndexOf(imagePathParam) + imagePathParam.Length));
        }       
    }
}
