using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Shows an image held in memory (BinaryContent), such as a site's header image, inline as a
/// data URL in its image control (ID imgPreview, hidden in the markup), which it hides when the
/// content isn't valid.
/// </summary>
public abstract class PreviewImageUserControl : UserControl
{
    public const string ImageControlID = "imgPreview";

    public BinaryContent DataSource { get; set; }

    public Image ImageControl
    {
        get
        {
            Image image = FindControl(ImageControlID) as Image;
            if (image == null)
                throw new HttpException(string.Format(MediaLibrarian.WebCode.Resources.Exceptions.ControlNotFound, ImageControlID));
            return image;
        }
    }

    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
        if (DataSource == null || !DataSource.IsValid)
        {
            ClearControl();
            return;
        }
        ImageControl.ImageUrl = String.Format("data:{0};base64,{1}", DataSource.ContentType, Convert.ToBase64String(DataSource.Content));
        ImageControl.AlternateText = DataSource.ContentFileName ?? String.Empty;
        ImageControl.Visible = true;
    }

    /// <summary>
    /// Shows no image any more.
    /// </summary>
    public void ClearControl()
    {
        DataSource = null;
        ImageControl.ImageUrl = String.Empty;
        ImageControl.Visible = false;
    }
}
