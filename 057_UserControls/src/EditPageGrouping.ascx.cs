using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using PrinoRen;


namespace UserControls
{
    /// <summary>
    /// Edit form for one SiteMapNode; the node is located again on save by the key kept in view
    /// state, not by DataSource.
    /// </summary>
    public class EditSiteNode : System.Web.UI.UserControl, IClearableControl
    {
        protected Literal litTitle;
        protected zalnoRo.WebControls.TextBoxPlus txtTitle;

        protected ProfileCommon Profile
        {
            get { return (ProfileCommon)Context.Profile; }
        }

        protected ASP.global_asax ApplicationInstance
        {
            get { return (ASP.global_asax)Context.ApplicationInstance; }
        }

        private string NodeKey
        {
            get
            {
                // View state holds the key across postbacks, so GetDataObject can find the node
                // after DataSource is gone.
                string item = (string)ViewState["NodeKey"];
                return item != null ? item : string.Empty;
            }
            set { ViewState["NodeKey"] = value; }
        }

        /// <summary>
        /// Whether the title box is filled only when the node's ResourceKey is empty at FillControlsFromInstance().
        /// </summary>
        /// <value><c>true</c> if the title is filled only for nodes without a ResourceKey; otherwise, <c>false</c>.</value>
        public bool FillValueOnlyWhenResourceKeyEmpty { get; set; }

        /// <summary>
        /// Gets or sets the node used to fill the controls of the UserControl.
        /// </summary>
        /// <value>The data source.</value>
        public SiteMapNode DataSource { get; set; }

        /// <summary>
        /// Gets the data object from the values of the user control.
        /// </summary>
        public SiteMapNode GetDataObject()
        {
            //First try to retrieve the existing SiteMapNode instead of creating a new one.
            SiteMapNode o = SiteMap.Provider.FindSiteMapNodeFromKey(NodeKey);
            // A node that cannot be found by key is saved as a new node with a fresh Guid key.
            if (o == null) //If failed to retrieve the node, create new node instead.
                o = new SiteMapNode(SiteMap.Provider, Guid.NewGuid().ToString());
            FillInstanceFromControls(ref o);
            return o;
        }

        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            FillControlsFromInstance(DataSource);
            // Without a DataSource the previous NodeKey stays in view state, so a later save
            // updates that node.
            if (DataSource != null)
                NodeKey = DataSource.Key;
        }

        /// <summary>
        /// Assign instance properties to control properties.
        /// </summary>
        protected virtual void FillControlsFromInstance(SiteMapNode instance)
        {
            ClearControl();
            if (instance == null) return;

            // When the title is left blank here, saving it again keeps the node on its permanent
            // resource key rather than storing the localized title as plain text.
            if (FillValueOnlyWhenResourceKeyEmpty) //For smNode, set .Title property only if ResourceKey is empty
                txtTitle.Text = string.IsNullOrEmpty(instance.ResourceKey) ? instance.Title : string.Empty;
            else txtTitle.Text = instance.Title;
            // The literal always shows the resolved title, even when the text box is left blank.
            litTitle.Text = instance.Title;
        }

        /// <summary>
        /// Assign control properties to instance's properties.
        /// </summary>
        protected virtual void FillInstanceFromControls(ref SiteMapNode instance)
        {
            //making sure the node is read/writable.
            instance.ReadOnly = false;

            instance.Title = txtTitle.Text;
            // A typed title clears ResourceKey so the literal text is not replaced by a localized
            // value.
            if (!String.IsNullOrEmpty(txtTitle.Text))
            {
                instance.ResourceKey = string.Empty;
                return;
            }
            //Title is empty: use the node's permanent resource key instead.
            instance.ResourceKey = getPermanentResourceKey(instance);
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        private string getPermanentResourceKey(SiteMapNode siteMapNode)
        {
            if (siteMapNode == null)
                throw new ArgumentNullException("siteMapNode");

            // Reads the "permanentResourceKey" attribute of the node; a node without that
            // attribute gives whatever the indexer returns for a missing attribute.
            return siteMapNode["permanentResourceKey"];
        }


        /// <summary>
        /// Clear all controls
        /// </summary>
        public void ClearControl()
        {
            ControlsHelper.ClearControls(this, false);
        }
    }
}
