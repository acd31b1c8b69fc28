/*
 * Carries the details of an uploaded image: whether it was resized, the physical and root-operator
 * paths of the smaller copy, and its MIME type. The three file arguments are passed straight to
 * FileUploadedArgs. Every value is set once in the constructor and exposed read-only.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;

[Serializable()]
public class ImageFileUploadedArgs : FileUploadedArgs
{
    bool _wasResized;
    string _smallerImageFilePath;
    string _rootOperatorSmallerImageFilePath;
    string _mimeType;

    public ImageFileUploadedArgs(string physicalFilePath, string rootOperatorFilePath, string accessHtml,
        string smallerImageFilePath, string rootOperatorSmallerImageFilePath, bool wasResized, string mimeType)
        : base(physicalFilePath, rootOperatorFilePath, accessHtml)
    {
        _wasResized = wasResized;
        _smallerImageFilePath = smallerImageFilePath;
        _rootOperatorSmallerImageFilePath = rootOperatorSmallerImageFilePath;
        _mimeType = mimeType;
    }

    public string SmallerImageFilePath
    {
        get { return _smallerImageFilePath; }
    }

    public string RootOperatorSmallerImageFilePath
    {
        get { return _rootOperatorSmallerImageFilePath; }
    }

    /// <summary>
    /// Taken as given from the caller and never checked against the smaller-image paths.
    /// </summary>
    public bool WasResized
    {
        get { return _wasResized; }
    }

    public string MimeType
    {
        get { return _mimeType; }
    }

}
