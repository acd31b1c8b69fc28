/*
 * Narrows the base upload process to MP3 audio: files go to the media/audio folder, and validation
 * adds an extension check after the base checks pass.
 */
using System;
using System.Linq;
using System.Web;
using Telerik.Web.UI;

/// <summary>
/// Summary description for UploadAudioProcess
/// </summary>
public class UploadAudioProcess : UploadProcess
{
    public static readonly string[] AudioFileExtensions = new string[] { ".mp3"  };

    public override string DefaultMimeFileType
    {
        get { return "audio/mpeg3"; }
    }


    public override string UploadFolderPath
    {
        // The path is relative, so MapPath resolves it against the directory of the current
        // request.
        get { return HttpContext.Current.Server.MapPath("media/audio"); }
    }

    public override bool ValidateFiles(RadUpload radUpload, out string message)
    {
        if (!base.ValidateFiles(radUpload, out message))
            return false;


        foreach (UploadedFile file in radUpload.UploadedFiles)
        {
            // Lower-casing lets .MP3 pass. The first file with any other extension sets a message
            // listing the allowed ones and stops validation.
            string extension = file.GetExtension().ToLower();
            if (Array.IndexOf(AudioFileExtensions, extension) < 0)
            {
                message = string.Format(MediaLibrarian.WebCode.Resources.Processes.FileIsExpectedToBeInOneOfTheFormats, string.Join(", ", AudioFileExtensions));
                return false;
            }

        }



        return true;
    }

}
