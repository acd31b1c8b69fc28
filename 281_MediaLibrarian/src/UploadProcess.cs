/*
 * Shared media upload workflow that must run inside a web request. The constructor refuses to run
 * without HttpContext.Current and gives each instance a fresh ProcessID. Uploaded files are
 * checked by ValidateFiles and archives expanded with UnzipFile. Images can be resized or
 * overlaid, and files renamed or deleted. Each media path, paired with its thumbnail path, then
 * becomes a Media object through MediaManager.Instance. Subclasses supply the MIME type passed to
 * MediaManager and an upload folder path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using ICSharpCode.SharpZipLib.Zip;
using MediaLibrarian.WebCode.Resources;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Telerik.Web.UI;
using MenuItem = Telerik.Web.UI.MenuItem;

public abstract class UploadProcess
{
   /// <summary>
   /// Fallback thumbnail size in pixels; UploadVideosProcess.SaveThumbnailFromVideo uses these when
   /// given a width or height of zero or less.
   /// </summary>
   public const int DefaultThumbnailImageWidth = 105;
   public const int DefaultThumbnailImageHeight = 79;
   public const string ThumbnailImageFileNameSuffix = "_thumb";
   /// <summary>
   /// Value placed in out messages on success, as SaveThumbnailFromVideo does before trying the
   /// frame grab.
   /// </summary>
   public const string Message_OK = "OK";
   private Guid _processID;

   /// <summary>
   /// MIME type handed to MediaManager for every Media object created by CreateMediaObject.
   /// </summary>
   public abstract string DefaultMimeFileType { get; }
   public abstract string UploadFolderPath { get; }

   /// <summary>
   /// Default check delegates to UploadHelper with the flag true and returns false with a reason in
   /// message; overrides can call this first and add their own checks, as UploadVideosProcess does.
   /// </summary>
   public virtual bool ValidateFiles(RadUpload radUpload, out string message)
   {
      return UploadHelper.ValidateFiles(radUpload, true, out message);
   }

   public UploadProcess()
   {
      // Several methods read HttpContext.Current (PhysicalApplicationPath, Server.MapPath), so
      // building an instance outside a request fails here instead of later with a null reference.
      if (HttpContext.Current == null) throw new HttpException("Creating of MediaUploadProcess class is allowed only in context of web request (when HttpContext.Current is not null)");
      _processID = Guid.NewGuid();
   }

   public Guid ProcessID
   {
      get { return _processID; }
   }

   /// <summary>
   /// Builds one Media per index by pairing the i-th media path with the i-th thumbnail path,
   /// keeping input order in the result.
   /// </summary>
   public Collection<Media> CreateMediaObjects(IList<string> mediaFilePaths, IList<string> thumbnailFilePaths, MediaType mediaType, MediaCategory mediaCategory, Site siteObject, 
      bool makePublic, int mediaWidth, int mediaHeight, bool saveMediaObjects)
   {
      Collection<Media> result = new Collection<Media>();
      // Counts must match: for example 3 media paths and 2 thumbnail paths throw before any Media
      // is created.
      if (thumbnailFilePaths.Count != mediaFilePaths.Count) throw new ArgumentException(string.Format("Number of Media files is {0} and number of thumbnail images is {1}", mediaFilePaths.Count, thumbnailFilePaths.Count));

      for (int i = 0; i < mediaFilePaths.Count; i++)
      {
         Media mediaNugget = CreateMediaObject(mediaFilePaths[i], thumbnailFilePaths[i], mediaType, mediaCategory, siteObject, makePublic, mediaWidth, mediaHeight, saveMediaObjects);
         result.Add(mediaNugget);
      }
      return result;
   }

   /// <summary>
   /// Adds the request's physical application path and DefaultMimeFileType to the caller's values
   /// and lets MediaManager build the Media; null width or height and the save flag are passed
   /// through unchanged.
   /// </summary>
   public Media CreateMediaObject(string mediaFilePath, string thumbnailFilePath, 
      MediaType mediaType, MediaCategory mediaCategory, Site siteObject, bool makePublic, int? mediaWidth, int? mediaHeight, bool saveMediaObject)
   {
      return MediaManager.Instance.CreateMediaObject(mediaFilePath, thumbnailFilePath, 
         HttpContext.Current.Request.PhysicalApplicationPath, DefaultMimeFileType, mediaType, mediaCategory, siteObject, 
         makePublic, mediaWidth, mediaHeight, saveMediaObject);
   }

   /// <summary>
   /// Extracts every file entry of a zip stream into one folder and returns the written full paths
   /// in entry order.
   /// </summary>
   public List<string> UnzipFile(Stream fileStream, string dstFolderPath, 
      ReplaceInvalidCharactersMethod replaceInvalidCharactersMethod)
   {
      if (fileStream == null) throw new ArgumentException("Uploaded file can't be found (file stream has null reference)");

      if (string.IsNullOrEmpty(dstFolderPath)) throw new ArgumentNullException("dstFolderPath", "Destination folder can't be empty");
      // A missing destination folder is created, including any missing parent folders.
      if (!Directory.Exists(dstFolderPath)) Directory.CreateDirectory(dstFolderPath);
      List<string> result = new List<string>();
      using (ZipInputStream s = new ZipInputStream(fileStream))
      {
         ZipEntry theEntry;
         while ((theEntry = s.GetNextEntry()) != null)
         {
            // Directory entries are skipped, and Path.GetFileName drops the folder part of an
            // entry name, so "a/b/c.jpg" lands as c.jpg directly in dstFolderPath; two entries
            // with the same name write one file, and that path appears twice in the result.
            if (!theEntry.IsDirectory)
            {
               string fileName = Path.GetFileName(theEntry.Name);
               // Optional delegate rewrites the bare file name before it is joined to the folder.
               if (replaceInvalidCharactersMethod != null) fileName = replaceInvalidCharactersMethod(fileName);
               string fileFullPath = Path.Combine(dstFolderPath, fileName);

               using (FileStream streamWriter = File.Create(fileFullPath))
               {
                  // Copies in 2048-byte chunks until Read returns 0, which ends the current
                  // entry's data, not the whole archive.
                  int size = 2048;
                  byte[] data = new byte[size];
                  while (true)
                  {
                     size = s.Read(data, 0, data.Length);
                     if (size > 0)
                     {
                        streamWriter.Write(data, 0, size);
                     }
                     else
                     {
                        break;
                     }
                  }
               }
               result.Add(fileFullPath);
            }
         }
      }
      return result;
   }

   public void DeleteFiles(List<string> filePaths)
   {
      // A null or empty list does nothing, and paths that no longer exist are skipped without
      // error.
      if (filePaths == null || filePaths.Count == 0) return;
      foreach (string filePath in filePaths)
         if (File.Exists(filePath)) File.Delete(filePath);
   }

   /// <summary>
   /// Resizes through ImageHelper and always writes JPEG data whatever the extension. With no new
   /// path, "pic.png" resized to 105x79 becomes "pic_105x79.png" in the same folder. Returns the
   /// path written.
   /// </summary>
   public string ResizeSingleImage(string imageFilePath, string newImageFilePath, int newWidth, int newHeight, bool deleteOriginalFile)
   {
      Image originalImage;
      if (string.IsNullOrEmpty(imageFilePath) || !File.Exists(imageFilePath)) throw new ArgumentException(string.Format("The file '{0}' doesn't exist", imageFilePath));
      if (!IsImageFile(imageFilePath)) throw new ArgumentException(string.Format("The file '{0}' can't be taken as an image file", imageFilePath));
      if (string.IsNullOrEmpty(newImageFilePath))
      {
         string newFileName = string.Format("{0}_{1}x{2}{3}", Path.GetFileNameWithoutExtension(imageFilePath), newWidth, newHeight, Path.GetExtension(imageFilePath));
         newImageFilePath = Path.Combine(Path.GetDirectoryName(imageFilePath), newFileName);
      }
      originalImage = Image.FromFile(imageFilePath);
      Image resizedImage = ImageHelper.ResizeImage(originalImage, newWidth, newHeight);
      // Image.FromFile keeps the file locked until disposed, so disposal must come before the
      // delete below; when the new path equals the old one ignoring case, the original is deleted
      // so Save can write that name.
      originalImage.Dispose();
      if (deleteOriginalFile || string.Compare(imageFilePath, newImageFilePath, true) == 0) File.Delete(imageFilePath);
      resizedImage.Save(newImageFilePath, ImageFormat.Jpeg);
      resizedImage.Dispose();
      return newImageFilePath;
   }

   /// <summary>
   /// Draws the second image over the first at the top-left corner without scaling and writes the
   /// result as "&lt;name&gt;2&lt;ext&gt;" beside the first file. That result then replaces the
   /// first file, while the second file is left as is. Returns true or throws.
   /// </summary>
   public bool SuperimposeImage(string firstImageFilePath, string secondImageFilePath)
   {
      if (string.IsNullOrEmpty(firstImageFilePath) || !File.Exists(firstImageFilePath)) throw new ArgumentException(string.Format("The 1st image file '{0}' doesn't exist", firstImageFilePath));
      if (string.IsNullOrEmpty(secondImageFilePath) || !File.Exists(secondImageFilePath)) throw new ArgumentException(string.Format("The 2nd image file '{0}' doesn't exist", secondImageFilePath));
      if (!IsImageFile(firstImageFilePath)) throw new ArgumentException(string.Format("The 1st file '{0}' can't be taken as an image file", firstImageFilePath));
      if (!IsImageFile(secondImageFilePath)) throw new ArgumentException(string.Format("The 2nd file '{0}' can't be taken as an image file", secondImageFilePath));
      Image img1 = Image.FromFile(firstImageFilePath);
      Image img2 = Image.FromFile(secondImageFilePath);
      // A third load of the first image is the drawing surface; the first file is only deleted and
      // replaced after all three images, which hold their files open, are disposed.
      Image img3 = Image.FromFile(firstImageFilePath);
      Graphics g = Graphics.FromImage(img3);
      g.DrawImageUnscaled(img1, 0,0);
      g.DrawImageUnscaled(img2, 0,0);
      g.Save();

      string resultFileName = Path.GetFileNameWithoutExtension(firstImageFilePath) + "2";
      string resultFilePath = Path.Combine(Path.GetDirectoryName(firstImageFilePath), resultFileName + Path.GetExtension(firstImageFilePath));
      img3.Save(resultFilePath);
      g.Dispose();
      img1.Dispose();
      img2.Dispose();
      img3.Dispose();
      File.Delete(firstImageFilePath);
      File.Move(resultFilePath, firstImageFilePath);
      return true;
   }

   /// <summary>
   /// Formats mediaType by its text into the mediatypes folder as "&lt;value&gt;.icon.gif" and maps
   /// it to a physical path; the file is not checked for existence.
   /// </summary>
   public string GetIconFilePath(MediaType mediaType)
   {
      string resultRelativePath = string.Format("~/App_GlobalResources/Dynamic/mediatypes/{0}.icon.gif", mediaType);
      return HttpContext.Current.Server.MapPath(resultRelativePath);
   }

   public bool IsImageFile(string filePath)
   {
      return FileUtils.IsImageFile(filePath);
   }

   /// <summary>
   /// Renames the file to newFileName while keeping its folder and extension. Returns the original
   /// path unchanged when the file is missing, the name is empty, or the target equals the source
   /// ignoring case. An existing target is deleted first because File.Move does not overwrite.
   /// </summary>
   public string ChangeFileName(string filePath, string newFileName)
   {
      if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return filePath;
      if (string.IsNullOrEmpty(newFileName)) return filePath;
      string newFilePath = Path.Combine(Path.GetDirectoryName(filePath), newFileName + Path.GetExtension(filePath));
      if (string.Compare(filePath, newFilePath, true) == 0) return filePath;
      if (File.Exists(newFilePath)) File.Delete(newFilePath);
      File.Move(filePath, newFilePath);
      return newFilePath;
   }
}
