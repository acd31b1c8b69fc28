using System;
using System.Web;
using System.Web.UI;

/// <summary>
/// Shows an image held in memory (BinaryContent), such as a site's header image, inline as a
/// data URL; nothing when it has no valid content.
/// </summary>
public abstract class PreviewImageUserControl : UserControl
{
    public BinaryContent DataSource { get; set; }

    protected override void Render(HtmlTextWriter writer)
    {
        base.Render(writer);
        if (DataSource == null || !DataSource.IsValid)
            return;
        writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
        writer.AddAttribute(HtmlTextWriterAttribute.Src, String.Format("data:{0};base64,{1}", DataSource.ContentType, Convert.ToBase64String(DataSource.Content)));
        writer.AddAttribute(HtmlTextWriterAttribute.Alt, HttpUtility.HtmlAttributeEncode(DataSource.ContentFileName ?? String.Empty));
        writer.RenderBeginTag(HtmlTextWriterTag.Img);
        writer.RenderEndTag();
    }
}
