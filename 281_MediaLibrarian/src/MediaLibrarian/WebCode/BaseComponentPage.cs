/*
 * Abstract page base whose subclasses supply an IComponentManager. The component name is fetched
 * from that manager with the site helper, cached on the first read of ComponentName, and used at
 * pre-render to set the page title.
 */
using System;
using MediaLibrarianCore;
using Telerik.Web.UI;

namespace MediaLibrarian.WebCode
{
    public abstract class BaseComponentPage : BasePage
    {
        #region Abstract

        public abstract IComponentManager ComponentManager
        {
            get;
        }

        #endregion

        #region Members

        private string _componentName;

        #endregion

        #region Properties

        public string ComponentName
        {
            get
            {
                // The cache check tests for null, so a manager that returns null is asked again on
                // every read.
                if (_componentName == null)
                    _componentName = ComponentManager.GetComponentName(SiteHelperObject);

                return _componentName;
            }
        }

        #endregion

        #region Event handlers

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The title reads "<site name> - <component name>", for example "Gallery - Blog". It
            // asks the manager directly instead of reading the cached property.
            Title = String.Format("{0} - {1}", SiteHelperObject.SiteName, ComponentManager.GetComponentName(SiteHelperObject));
        }

        #endregion
    }
}
