/*
 * Lets a user edit a site header as either text or an uploaded image, chosen by the active tab. A
 * host sets HeaderText, HeaderImage, HeaderImageType and HeaderIsImage, then data-binds; that
 * fills the text box, picks the tab and feeds the stored image to the preview control. Uploads and
 * removals keep the uploaded file's path and MIME type in ViewState, so they survive postbacks,
 * and set DataIsValidToGet. The host reads the edited values back through the Get methods, and
 * GetHeaderImage loads the uploaded file from disk into bytes.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PrinoRen;
using System.Drawing.Imaging;

/// <summary>
///Controls_headerInfo class.
///</summary>
public partial class Controls_headerInfo : BaseUserControl {
    
    /// <summary>
    /// These four are plain fields, not ViewState, so they hold values only for the current request
    /// and must be set before DataBind.
    /// </summary>
    private byte[] _headerImage;
    
    private string _headerImageType;
    
    private System.Nullable<bool> _headerIsImage;
    
    private string _headerText;
    
    #region Properties
    
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    public byte[] HeaderImage {
        get {
            return this._headerImage;
        }
        set {
            this._headerImage = value;
        }
    }
    
    public string HeaderImageType {
        get {
            return this._headerImageType;
        }
        set {
            this._headerImageType = value;
        }
    }
    
    public System.Nullable<bool> HeaderIsImage {
        get {
            return this._headerIsImage;
        }
        set {
            this._headerIsImage = value;
        }
    }
    
    public string HeaderText {
        get {
            return this._headerText;
        }
        set {
            this._headerText = value;
        }
    }
    
    /// <summary>
    /// Physical path of the latest upload, kept across postbacks; it reads as an empty string
    /// rather than null when unset.
    /// </summary>
    public string UploadedImageFilePath {
        get {
            string result = ((string)(this.ViewState["UploadedImageFilePath"]));
            if ((result != null)) {
                return result;
            }
            else {
                return string.Empty;
            }
        }
        set {
            this.ViewState["UploadedImageFilePath"] = value;
        }
    }
    
    public string UploadedImageMimeType {
        get {
            string result = ((string)(this.ViewState["UploadedImageMimeType"]));
            if ((result != null)) {
                return result;
            }
            else {
                return string.Empty;
            }
        }
        set {
            this.ViewState["UploadedImageMimeType"] = value;
        }
    }
    
    /// <summary>
    /// Reads false until an upload or a removal sets it to true; nothing in this class sets it back
    /// to false.
    /// </summary>
    public bool DataIsValidToGet {
        get {
            System.Nullable<bool> b = ((System.Nullable<bool>)(this.ViewState["DataIsValidToGet"]));
            if ((b != null)) {
                return ((bool)(b));
            }
            else {
                return false;
            }
        }
        set {
            this.ViewState["DataIsValidToGet"] = value;
        }
    }
    #endregion

    
    #region public member methods
    
    /// <summary>
    /// Returns null when no upload is recorded, for example after btnRemoveImage has cleared the
    /// path, and also when loading or converting the file throws.
    /// </summary>
    public byte[] GetHeaderImage() {
        if ((!string.IsNullOrEmpty(UploadedImageFilePath))) {
            byte[] headerImage = null;
            try {
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(UploadedImageFilePath)) {
                    System.Drawing.Imaging.ImageFormat fmt = ImageHelper.GetImageFormat(UploadedImageFilePath);
                    headerImage = ImageHelper.ConvertBitmapToByteArray((System.Drawing.Bitmap)img, fmt);
                }
            }
            catch {
                headerImage = null;
            }
            return headerImage;
        }
        else {
            return null;
        }
    }
    
    public string GetHeaderImageType() {
        return UploadedImageMimeType;
    }
    
    public string GetHeaderText() {
        return this.txtHeaderText.Text;
    }
    
    /// <summary>
    /// Tab index 1 means image and any other index means text, matching OnDataBinding; the result
    /// is never null despite the nullable type.
    /// </summary>
    public System.Nullable<bool> GetHeaderIsImage() {
        return (this.Tabs1.ActiveTabIndex == 1);
    }
    #endregion

    protected override void OnInit(EventArgs e) {
        base.OnInit(e);
        // Set during Init, so the uploader has its destination folder before postback events run.
        UploadSingleImageWithResize1.DestinationFolderName = "Header";
    }

    protected void Page_Load(object sender, System.EventArgs e) {
    }

    protected override void OnDataBinding(EventArgs e) {
        base.OnDataBinding(e);
        // Tab 1
        Tabs1.ActiveTabIndex = HeaderIsImage.GetValueOrDefault(false) ? 1 : 0;
        txtHeaderText.Text = HeaderText;
        // Tab 2
        BinaryContent headerBinaryContent = new BinaryContent();
        headerBinaryContent.Content = HeaderImage;
        headerBinaryContent.ContentType = HeaderImageType;
        // The key is a fixed prefix plus the site name; for a site named "A" it is
        // "ContentKey:HeaderImage:A".
        headerBinaryContent.ContentKey = "ContentKey:HeaderImage:" + SiteHelperObject.SiteName;
        PreviewImage1.DataSource = headerBinaryContent;
        PreviewImage1.DataBind();
    }

    /// <summary>
    /// Deletes any uploaded file and ignores delete failures, then clears the path and both
    /// previews. DataIsValidToGet is set even with no upload, so the host still sees that the
    /// stored image was removed.
    /// </summary>
    protected void btnRemoveImage_Click(object sender, System.EventArgs e) {
        if ((!string.IsNullOrEmpty(UploadedImageFilePath))) {
            if (System.IO.File.Exists(this.UploadedImageFilePath)) {
                try {
                    System.IO.File.Delete(this.UploadedImageFilePath);
                }
                catch {
                }
            }
            UploadedImageFilePath = string.Empty;
            imgHeader.ImageUrl = string.Empty;
            imgHeader.Visible = false;
        }
        PreviewImage1.ClearControl();
        DataIsValidToGet = true;
    }
    
    protected void uploadSingleImageWithResize1_ImageUploaded(object sender, ImageFileUploadedArgs e) {
        // Storing the path and MIME type in ViewState lets GetHeaderImage and GetHeaderImageType
        // read them on a later postback.
        UploadedImageFilePath = e.PhysicalFilePath;
        UploadedImageMimeType = e.MimeType;
        imgHeader.ImageUrl = string.Format("image.axd?imagepath={0}", Server.UrlEncode(e.RootOperatorFilePath));
        imgHeader.Visible = true;
        // Hides the stored-image preview so that only the new upload is shown.
        PreviewImage1.Visible = false;
        DataIsValidToGet = true;
    }
    
    protected override void OnPreRender(System.EventArgs e) {
        base.OnPreRender(e);
        // Worked out in PreRender, after the click and upload handlers have changed image
        // visibility in this request.
        btnRemoveImage.Visible = (imgHeader.Visible || PreviewImage1.ImageControl.Visible);
    }
    
    protected void cvHeaderText_ServerValidate(object sender, ServerValidateEventArgs e) {
        // The limit is inclusive: a 1000-character text passes and a 1001-character text fails.
        e.IsValid = (txtHeaderText.Text.Length <= 1000);
    }
}
