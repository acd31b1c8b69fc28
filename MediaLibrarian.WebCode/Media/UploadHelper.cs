using System;
using System.Linq;
using MediaLibrarian.WebCode.Resources;
using Telerik.Web.UI;

/// <summary>
/// Checks of the files posted through an upload control.
/// </summary>
public static class UploadHelper
{
    /// <summary>
    /// False when a file is required and none came that keeps to the control's rules; the message
    /// names the files refused for their size or kind, and is empty when there is nothing to say.
    /// </summary>
    public static bool ValidateFiles(RadUpload radUpload, bool fileRequired, out string message)
    {
        if (radUpload == null) throw new ArgumentNullException("radUpload", "radUpload can't be null");
        message = String.Empty;
        if (radUpload.InvalidFiles.Count > 0)
            message = String.Format(Processes.FilesNotUploaded, String.Join(", ", radUpload.InvalidFiles.Select(file => file.GetName()).ToArray()));
        if (fileRequired && radUpload.UploadedFiles.Count == 0)
        {
            message = message.Length == 0 ? Processes.NoFileToUpload : message;
            return false;
        }
        return true;
    }
}
