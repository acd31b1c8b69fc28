/*
 * Turns a semicolon-separated list of media GUIDs into slides for a client-side slide show.
 * GetSlides parses each id, looks it up through MediaManager and builds an absolute image URL with
 * ResolveImageURL, which falls back to a placeholder image.
 */
using AjaxControlToolkit;
using MediaLibrarianCore;
using PrinoRen;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.Profile;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Xml.Serialization;

[WebService]
[ScriptService]
public class SlideShowWebService : WebService
{
    public SlideShowWebService()
    {

    }

    [ScriptMethod]
    [WebMethod]
    public Slide[] GetSlides(string contextKey)
    {
        // A null or empty key returns null, not an empty array, so callers must handle both.
        if (string.IsNullOrEmpty(contextKey)) {
            return null;
        }
        // RemoveEmptyEntries drops blanks, e.g. "a;;b;" yields two ids.
        string[] mediaIDs = contextKey.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        List<Slide> slideList = new List<Slide>();
        foreach (string mediaID in mediaIDs)
        {
            Guid mediaIDGuid = Guid.Empty;
            // Ids that fail to parse or match no media are skipped silently, so the result can be
            // shorter than the key's id list.
            if (GuidHelper.TryParseGuid(mediaID, out mediaIDGuid)) {
                var media = MediaManager.Instance.Retrieve(mediaIDGuid);

                if (media != null)
                {
                    var slide = new Slide(
                        ResolveImageURL(media.FilePath),
                        media.Title ?? "",
                        media.Description);            
                    slideList.Add(slide);
                }
            }
        }

        return slideList.ToArray();
    }

    /// <summary>
    /// 解析图片url
    /// </summary>
    private string ResolveImageURL(string imageFilePath)
    {
        // ToAbsolute resolves "~/" paths against the current request's application root, so a
        // request context is required.
        if (HttpContext.Current == null) {
            throw new HttpException("Valid HttpContext is required.");
        }

        if (string.IsNullOrEmpty(imageFilePath))
        {
            return VirtualPathUtility.ToAbsolute("~/Pictures/EmptyPhoto.png");
        }
        else
        {
            return VirtualPathUtility.ToAbsolute(imageFilePath);
        }
    }
}
