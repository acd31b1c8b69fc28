/*
 * Wraps a Telerik upload control that accepts only JPG, GIF and PNG files up to a configured size,
 * and returns the first uploaded file. OnInit sets these limits, and GetUploadedFile validates the
 * files, shows the resulting message and returns the first file or null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using Telerik.Web.UI;

public class Controls_uploadSingleImageFile : System.Web.UI.UserControl
{
    protected RadUpload uploadImage;
    protected Label labMessage;

    public String Message
    {
        get { return labMessage.Text; }
        set { labMessage.Text = value; }
    }

    public virtual UploadedFile GetUploadedFile()
    {
        String message;
        UploadHelper.ValidateFiles(uploadImage, false, out message);
        // This overwrites any text set earlier through Message.
        labMessage.Text = message;
        if (uploadImage.UploadedFiles.Count > 0)
        {
            // Only the first file is returned; any further uploaded files are ignored.
            return uploadImage.UploadedFiles[0];
        }
        else
        {
            return null;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        uploadImage.AllowedFileExtensions = new string[] { ".jpg", ".jpeg", ".gif", ".png" };
        // Converts megabytes to bytes, so a setting of 4 gives 4 × 1024 × 1024 = 4,194,304 bytes.
        uploadImage.MaxFileSize = ConfigHelper.Upload.MaxFileSizeInMB * 1024 * 1024;

        uploadImage.Culture = System.Globalization.CultureInfo.CurrentUICulture;

        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
