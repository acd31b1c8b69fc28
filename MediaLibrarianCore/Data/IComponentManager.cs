using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A manager of one component of a site (media, blog, classifieds ...).
    /// </summary>
    public interface IComponentManager
    {
        /// <summary>
        /// The component's name as the site shows it.
        /// </summary>
        string GetComponentName(SiteHelper siteHelper);
    }

    /// <summary>
    /// An entity that has a page of its own on a site.
    /// </summary>
    public interface IComponent
    {
        /// <summary>
        /// The absolute URL of the entity's page.
        /// </summary>
        string GetExternalURL(SiteHelper siteHelper);
    }
}
