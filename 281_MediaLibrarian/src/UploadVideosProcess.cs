/*
 * Video variant of the upload workflow. On top of the base checks it accepts only .wmv uploads,
 * and it reports the WMV MIME type. It makes JPEG thumbnails by grabbing a frame through a method
 * loaded by reflection from an assembly under ~/Assemblies. Paths are mapped with
 * HttpContext.Current, so it works only inside a request.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Web;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode.Resources;
using MediaLibrarianCore;
using Telerik.Web.UI;
using MenuItem = Telerik.Web.UI.MenuItem;

public class UploadVideosProcess : UploadProcess
{
   public const string MovieFileExtension = ".wmv";
   public const string JockerSoftAppRelativeAssemblyPath = "~/Assemblies/JockerSoft.Media.dll";

   public const int DefaultVideoWidth = 640;
   public const int DefaultVideoHeight = 480;

   public override string DefaultMimeFileType
   {
      get { return "video/x-ms-wmv"; }
   }

   public override string UploadFolderPath
   {
      get { return HttpContext.Current.Server.MapPath("~/App_GlobalResources/Dynamic/Temp/ProcessedMovies/"); }
   }

   /// <summary>
   /// Once the path checks pass, failures return false with a reason in message instead of
   /// throwing; exceptions from loading, frame grabbing or saving are caught and reported. A width
   /// or height of 0 or less falls back to 105x79.
   /// </summary>
   public bool SaveThumbnailFromVideo(string videoFilePath, string thumbnailFilePath, int thumbnailWidth, int thumbnailHeight, out string message)
   {
      if (string.IsNullOrEmpty(videoFilePath)) throw new ArgumentNullException("videoFilePath", "The path to the Video File can't be null or empty");
      if (string.IsNullOrEmpty(thumbnailFilePath)) throw new ArgumentNullException("thumbnailFilePath", "The path to the Thumbnail Image File can't be null or empty");

      if (thumbnailWidth <= 0) thumbnailWidth = DefaultThumbnailImageWidth;
      if (thumbnailHeight <= 0) thumbnailHeight = DefaultThumbnailImageHeight;

      message = Message_OK;
      try
      {
         // Passes 0.20 as the position argument and the thumbnail size as the target; a null
         // bitmap is reported as a failed grab.
         Bitmap bitmapImage = GetFrameFromVideoViaReflection(videoFilePath, .20, new Size(thumbnailWidth, thumbnailHeight));
         if (bitmapImage == null)
         {
            message = "The system wasn't able to get the frame from the video";
            return false;
         }

         //If the size of the grabbed image doesn't fit the size of the thumbnail image - resize it to the thumbnail one and use it as a thumbnail image
         if (bitmapImage.Width != thumbnailWidth || bitmapImage.Height != thumbnailHeight)
         {
            // The grabbed frame is disposed as soon as the resized copy exists, and both paths
            // save JPEG to thumbnailFilePath.
            Image thumbnailImage = ImageHelper.ResizeImage(bitmapImage, thumbnailWidth, thumbnailHeight);
            bitmapImage.Dispose();
            thumbnailImage.Save(thumbnailFilePath, ImageFormat.Jpeg);
            thumbnailImage.Dispose();
         }
         else
         {
            bitmapImage.Save(thumbnailFilePath, ImageFormat.Jpeg);
            bitmapImage.Dispose();
         }
      }
      catch (Exception ex)
      {
         message = "Can't get thumbnail from file: " + ex.Message;
         return false;
      }
      return true;
   }

   /// <summary>
   /// Loads the assembly from its mapped path on each call and invokes the static
   /// GetFrameFromVideo(string, double, Size) with a null target; a missing type or method ends in
   /// an exception, which SaveThumbnailFromVideo catches.
   /// </summary>
   private Bitmap GetFrameFromVideoViaReflection(string videoPath, double percentagePosition, Size targetSize)
   {
      string dllPath = HttpContext.Current.Server.MapPath(JockerSoftAppRelativeAssemblyPath);
      Assembly assembly = Assembly.LoadFrom(dllPath);
      Type helperType = assembly.GetType("JockerSoft.Media.JSImageHelper");
      Type[] paramTypes = new Type[] { typeof(string), typeof(double), typeof(Size) };
      object[] paramValues = new object[] { videoPath, percentagePosition, targetSize };
      System.Reflection.MethodInfo methodInfo = helperType.GetMethod("GetFrameFromVideo", paramTypes);
      Bitmap resultBitmap = (Bitmap)methodInfo.Invoke(null, paramValues);
      return resultBitmap;
   }

   /// <summary>
   /// Runs base validation first, then rejects the whole batch if any file's extension differs from
   /// .wmv ignoring case, so "CLIP.WMV" passes and "clip.mp4" fails.
   /// </summary>
   public override bool ValidateFiles(RadUpload radUpload, out string message)
   {
      if (!base.ValidateFiles(radUpload, out message)) return false;
      foreach (UploadedFile uploadedFile in radUpload.UploadedFiles)
         if (string.Compare(uploadedFile.GetExtension(), MovieFileExtension, StringComparison.InvariantCultureIgnoreCase) != 0)
         {
            message = string.Format(Processes.FileIsExpectedToBeInFormat, MovieFileExtension);
            return false;
         }
      return true;
   }
}
