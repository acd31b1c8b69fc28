using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Keeps the web parts of a page per site (the site of the request), for all its visitors;
    /// the site's administrators may change them. Outside a site nothing is kept nor changed.
    /// </summary>
    public class SitePersonalizationProvider : PersonalizationProvider
    {
        protected override string LoadPersonalizationData(WebPartManager webPartManager, string path)
        {
            string siteName = SiteHelper.GetCurrentSiteName();
            if (siteName == null)
                return null;
            PagePersonalization personalization = PagePersonalizationManager.Instance.Retrieve(siteName, path);
            return personalization == null ? null : personalization.Data;
        }

        protected override void SavePersonalizationData(WebPartManager webPartManager, string path, string data)
        {
            PagePersonalizationManager.Instance.Save(SiteHelper.GetCurrentSiteName(), path, data);
        }

        protected override void ResetPersonalizationData(WebPartManager webPartManager, string path)
        {
            PagePersonalizationManager.Instance.Reset(SiteHelper.GetCurrentSiteName(), path);
        }

        protected override bool CanModifyPersonalization(WebPartManager webPartManager)
        {
            return SiteHelper.GetCurrentSiteName() != null && SecurityHelper.IsCurrentUserAnAdmin();
        }
    }
}
