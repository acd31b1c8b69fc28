using System.ComponentModel;
using System.Web.UI;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// The update panel of the markup (Web.config maps asp:UpdatePanel to it): it builds its
    /// content as soon as the template is set, as .NET 4's does, so that a control loaded with
    /// LoadControl can be configured before it joins the page (Mono's builds it at Init).
    /// </summary>
    public class ImmediateUpdatePanel : UpdatePanel
    {
        private ITemplate _contentTemplate;

        [Browsable(false), PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public new ITemplate ContentTemplate
        {
            get { return _contentTemplate; }
            set
            {
                _contentTemplate = value;
                if (value != null)
                    value.InstantiateIn(ContentTemplateContainer);
            }
        }
    }
}
