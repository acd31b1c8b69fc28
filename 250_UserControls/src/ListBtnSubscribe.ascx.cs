/*
 * Binds a subscription level to this control by keeping it in a field and feeding its payment
 * schema list to the button repeater. FillControlsFromInstance is the only place that field is
 * set, so reading SubscriptionLevel before it runs with a non-null instance throws.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MediaLibrarian.WebCode;


namespace UserControls
{
    public partial class ListBtnSubscribe : InstanceBoundUserControl<MediaLibrarianCore.SubscriptionLevel, string>
    {
        protected new global::ProfileCommon Profile {
            get {
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        private MediaLibrarianCore.SubscriptionLevel _subscriptionLevel;

        protected MediaLibrarianCore.SubscriptionLevel SubscriptionLevel
        {
            get
            {
                // Still null means no non-null instance has been bound yet, so callers fail here
                // rather than getting null.
                if (null == this._subscriptionLevel)
                {
                    throw new System.InvalidOperationException("Invalid SubscriptionLevel. Control needs to be data bound.");
                }

                return _subscriptionLevel;
            }
        }

        protected override void FillControlsFromInstance(MediaLibrarianCore.SubscriptionLevel instance)
        {
            this.ClearControl();
            
            
            // A null instance leaves the repeater unbound and the previously stored level
            // unchanged.
            if (null == instance)
            {
                return;
            }
            
            _subscriptionLevel = instance;

            // The repeater renders one item per payment schema.
            this.rptButtons.DataSource = instance.PaymentSchemaList;
            this.rptButtons.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
