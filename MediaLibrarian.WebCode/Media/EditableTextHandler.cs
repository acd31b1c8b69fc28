using System;
using System.Web;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode.HttpHandlers
{
    /// <summary>
    /// Saves a description edited in place (Controls_jQuery_jEditable): the form's "type" (an
    /// EditableTextType), "id" (of the media or category) and "value" (the new text). Only an
    /// administrator of the item's site may save; the answer is the saved text, as the page shows it.
    /// </summary>
    public class EditableTextHandler : IHttpHandler
    {
        public const string URL = "editabletext.axd";

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context == null) throw new ArgumentNullException("context", "context can't be null");
            EditableTextType type;
            Guid id;
            string value = context.Request.Form["value"];
            if (!Enum.TryParse(context.Request.Form["type"], out type) || !Guid.TryParse(context.Request.Form["id"], out id) || value == null)
                throw new HttpException(400, "The type, id and value of the text are required.");
            if (!SecurityHelper.IsCurrentUserAnAdmin())
                throw new HttpException(403, "Only the site's administrators may edit its texts.");

            string siteName = SiteHelper.GetCurrentSiteName();
            if (type == EditableTextType.MediaDescription)
            {
                Media media = MediaManager.Instance.Retrieve(id);
                checkSite(media == null ? null : media.SiteName, siteName);
                media.Description = value;
                MediaManager.Instance.Save(media);
            }
            else
            {
                MediaCategory category = MediaCategoryManager.Instance.Retrieve(id);
                checkSite(category == null ? null : category.SiteName, siteName);
                category.Description = value;
                MediaCategoryManager.Instance.Save(category);
            }
            context.Response.ContentType = "text/html";
            context.Response.Write(value);
        }

        private static void checkSite(string itemSiteName, string siteName)
        {
            if (itemSiteName == null || !String.Equals(itemSiteName, siteName, StringComparison.OrdinalIgnoreCase))
                throw new HttpException(404, "There is no such text in this site.");
        }
    }
}
