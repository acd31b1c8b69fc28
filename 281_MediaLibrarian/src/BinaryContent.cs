/// <summary>
/// A helper class that wraps binary content offering some useful params
/// </summary>
public class BinaryContent
{
    private string _contentKey;
    /// <summary>
    /// Gets or sets a key to be associated with the content
    /// </summary>
    public string ContentKey
    {
        get { return _contentKey; }
        set { _contentKey = value; }
    }

    private string _contentType;
    /// <summary>
    /// Gets or sets mime type of the content
    /// </summary>
    public string ContentType
    {
        get { return _contentType; }
        set { _contentType = value; }
    }
    private byte[] _content;
    /// <summary>
    /// Gets or sets the binary content itself
    /// </summary>
    public byte[] Content
    {
        get { return _content; }
        set { _content = value; }
    }
    private string _contentFileName;
    /// <summary>
    /// Gets or sets the file name with extension
    /// </summary>
    public string ContentFileName
    {
        get { return _contentFileName; }
        set { _contentFileName = value; }
    }
    private int _contentFileSize;
    /// <summary>
    /// Gets or sets the size of the content in bytes
    /// </summary>
    public int ContentFileSize
    {
        get { return _contentFileSize; }
        set { _contentFileSize = value; }
    }

    /// <summary>
    /// A validation flag
    /// </summary>
    public bool IsValid
    {
        get
        {
            // Valid only when there is at least one byte, a MIME type and a key. The file name and
            // ContentFileSize are not checked, so a size of zero still passes when Content holds
            // data.
            return Content != null && Content.Length > 0 &&
                !string.IsNullOrEmpty(ContentType) && !string.IsNullOrEmpty(ContentKey);
        }
    }
}
