/*
 * Shows two gauge child controls, one for media and one for storage, for a Site, and exposes their
 * inner GaugeBar controls through overrides of the base user control. FillControlsFromInstance
 * clears both gauges, then binds each to the same Site, so a null Site leaves them cleared. At
 * prerender the wrapping container is hidden when neither gauge is visible.
 */
using System;
using zalnoRo.WebControls;
using MediaLibrarianCore;

namespace UserControls {
    
    
    /// <summary>
    /// GaugesForUpload class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class GaugesForUpload : MediaLibrarian.WebCode.GaugesForUploadUserControl {
        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::ProfileCommon Profile {
            get {
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override GaugeBar MediaGaugeControl
        {
            get { return gaugeMedia1.GaugeControl; }
        }

        public override GaugeBar StorageGaugeControl
        {
            get { return gaugeStorage1.GaugeControl; }
        }

        protected override void FillControlsFromInstance(Site instance)
        {
            // Clearing first means a null instance or a rebinding never leaves values from an
            // earlier Site on screen.
            ClearControl();

            if (instance == null)
                return;

            gaugeMedia1.DataSource = instance;
            gaugeMedia1.DataBind();

            gaugeStorage1.DataSource = instance;
            gaugeStorage1.DataBind();
        }
        public override void ClearControl()
        {
            base.ClearControl();

            gaugeMedia1.ClearControl();
            gaugeStorage1.ClearControl();
        }	

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Checked at prerender so visibility changes made earlier in the page cycle are
            // counted; if even one gauge is visible, the container stays shown.
            if (!gaugeMedia1.Visible && !gaugeStorage1.Visible)
                divContainer.Visible = false;
        }	
    }
}
