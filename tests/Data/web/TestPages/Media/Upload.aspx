<%@ Page Language="C#" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="MediaLibrarianCore" %>
<%@ Import Namespace="MediaLibrarianCore.Helpers" %>
<%@ Import Namespace="MediaLibrarian.WebCode" %>
<%-- The upload pages' steps (153 pictures, 151 audio, 155 videos) on the files posted through
     RadUpload1, into the site "sn" and a new category "cat"; "max" limits the site's media. --%>
<script runat="server">
protected void btnUpload_Click(object sender, EventArgs e)
{
    Site site = SiteHelper.GetCurrentSiteObject();
    MediaCategory category = DataManager.ObjectSpace.GetObject<MediaCategory>();
    category.Name = Request.QueryString["cat"];
    int? max = Request.QueryString["max"] == null ? (int?)null : int.Parse(Request.QueryString["max"]);
    string message;
    if (Request.QueryString["kind"] == "pictures")
    {
        var process = new UploadPicturesProcess();
        bool valid = process.ValidateFiles(RadUpload1, out message);
        Response.Write("[valid " + valid + " " + message + "]");
        if (!valid) return;
        foreach (Telerik.Web.UI.UploadedFile file in RadUpload1.UploadedFiles)
        {
            string folder = Path.Combine(Path.Combine(process.UploadFolderPath, site.SiteName), FileUtils.ReplaceInvalidCharsInFolderName(category.Name, '_'));
            List<string> saved, resized;
            bool withinLimit = process.UnzipOrSave(file, folder, MediaManager.Instance.GetNumberOfMediaForSite(site.SiteName), max, out saved);
            process.ResizeImages(saved, 200, 150, "", 0, null, out resized);
            List<string> thumbnails = process.CreateThumbnails(resized, 105, 79);
            process.DeleteFiles(saved);
            if (process.CreateMediaObjects(resized, thumbnails, MediaType.Picture, category, site, category.IsPublic, 200, 150, true).Count > 0)
                NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, site.SiteName);
            Response.Write("[" + file.GetName() + " within limit " + withinLimit + "]");
        }
        return;
    }
    UploadProcess upload = Request.QueryString["kind"] == "audio" ? (UploadProcess)new UploadAudioProcess() : new UploadVideosProcess();
    bool filesValid = upload.ValidateFiles(RadUpload1, out message);
    Response.Write("[valid " + filesValid + " " + message + "]");
    if (!filesValid) return;
    Telerik.Web.UI.UploadedFile uploaded = RadUpload1.UploadedFiles[0];
    Directory.CreateDirectory(Path.Combine(upload.UploadFolderPath, site.SiteName));
    string path = Path.Combine(Path.Combine(upload.UploadFolderPath, site.SiteName), FileUtils.ReplaceInvalidCharsInFileName("My clip_" + TextHelper.GenerateRandomString(4) + uploaded.GetExtension()));
    uploaded.SaveAs(path);
    string thumbnail = "~/Pictures/AudioThumb.jpg";
    var videos = upload as UploadVideosProcess;
    if (videos != null)
    {
        thumbnail = Path.ChangeExtension(path, ".jpg");
        videos.SaveThumbnailFromVideo(path, thumbnail, 105, 79, out message);
        Response.Write("[thumbnail " + message + "]");
    }
    Media media = upload.CreateMediaObject(path, thumbnail, videos != null ? MediaType.Video : MediaType.Audio, category, site, false, null, null, false);
    media.Title = "My clip";
    media.Duration = 195;
    category.SiteObject = site;
    MediaCategoryManager.Instance.Save(category);
    MediaManager.Instance.Save(media, true);
    NotificationQueueItemManager.Instance.Enqueue(NotificationSerial.NewMedia, site.SiteName);
}
</script>
<form id="form1" runat="server"><telerik:RadUpload ID="RadUpload1" runat="server" InitialFileInputsCount="2" /><asp:Button ID="btnUpload" runat="server" OnClick="btnUpload_Click" /></form>
