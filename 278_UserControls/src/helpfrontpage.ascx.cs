/*
 * Binds a caller-supplied collection of help topics to a DataList during data binding; callers
 * must set DataSource before calling DataBind. Profile and ApplicationInstance return the
 * context's objects cast to typed forms.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;

namespace UserControls
{
    public partial class HelpFrontPage : System.Web.UI.UserControl
    {
        protected global::System.Web.UI.WebControls.DataList dlHelpTopics;
        protected new ProfileCommon Profile
        {
            get
            {
                return ((ProfileCommon)(this.Context.Profile));
            }
        }

        protected new global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        private Collection<HelpTopic> _dataSource;
        public Collection<HelpTopic> DataSource { get { return _dataSource; } set { _dataSource = value; } }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            // The base handler runs first, so a null source only skips rebinding the list and
            // leaves it as it was.
            if (this.DataSource == null) { return; }
            

            // The DataList's source must be assigned before its DataBind call, or it binds
            // nothing.
            dlHelpTopics.DataSource = DataSource;
            dlHelpTopics.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
