/*
 * Ties the generic multiple-selection list user control to payment schemas keyed by Guid, giving
 * it the payment schema manager to work with.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public partial class Root_Admin_Controls_mslPaymentSchema : MultipleSelectionListUserControl<PaymentSchema,Guid>
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override BaseManager<PaymentSchema, Guid> Manager
    {
        get { return PaymentSchemaManager.Instance; }
    }
}
