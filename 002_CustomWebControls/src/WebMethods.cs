/*
 * Script-callable service that stores a new display order for media items: the client posts item
 * IDs in their new sequence, and each item found gets its position as its Order and is saved.
 */
using System;    
using System.Web;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Web.Caching;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarianWeb;
using System.Web.Services;
using System.Web.Script.Services;
using MediaLibrarianCore.Helpers;

[WebService(Namespace = "http://www.zalnoro.com/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[ScriptService]
public class WebMethods : System.Web.Services.WebService
{
    public WebMethods()
    {

    }

    /// <summary>
    /// 保存媒体缩略图的顺序(支持拖动后，重新排序)
    /// </summary>
    [WebMethod]
    [ScriptMethod(UseHttpGet = false)]
    public void SaveMediaThumbnailsOrder(string[] mediaIDs)
    {
        // Order is the array index, so the first ID gets 0; IDs that are not GUIDs or match no
        // item are skipped but still use up their index, e.g. [a, bad, c] gives a=0 and c=2. A
        // null array throws here.
        for (int i = 0; i < mediaIDs.Length; i++)
        {
            string id = mediaIDs[i];

            if (GuidHelper.TryParseGuid(id))
            {
                var m = MediaManager.Instance.Retrieve(new Guid(id));

                if (m != null)
                {
                    m.Order = i;
                    // Each item is saved on its own as soon as its order is set.
                    MediaManager.Instance.Save(m);
                }
            }            
        }
    }
}
