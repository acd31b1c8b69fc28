/*
 * Moves a PaymentSchema between edit form fields and the object, with the base class using
 * PaymentSchemaManager.Instance as its data manager. FillControlsFromInstance resets and then
 * fills the fields. FillInstanceFromControls parses the text back into the object. The two
 * ServerValidate handlers report whether the entered text parses.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using zalnoRo.WebControls;

public partial class Root_Admin_Controls_editPaymentSchema : CssBasedEditUserControl<PaymentSchema, Guid>
{
	protected TextBoxPlus txtPeriod;
	protected RequiredFieldValidator rfvPeriod;
	protected CustomValidator cbPeriod;
	protected Root_Admin_Controls_ddPaymentPeriodUnit ddPaymentPeriodUnit;
	protected TextBoxPlus txtPricePerPeriod;
	protected RequiredFieldValidator rfvPricePerPeriod;
	protected CompareValidator cbPricePerPeriod;
	protected Controls_ddCurrency ddCurrency;
	protected TextBoxPlus txtDescription;

	protected new ProfileCommon Profile{get { return (ProfileCommon)Context.Profile; }}
	protected new ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	protected override BaseManager<PaymentSchema, Guid> Manager { get { return PaymentSchemaManager.Instance; } }

	protected override void FillControlsFromInstance(PaymentSchema instance)
	{
		// Clearing first means a null instance leaves an empty form rather than the previous
		// record's values.
		ClearControl();
		if (instance == null)
			return;
		txtPeriod.Text = instance.Period.ToString();
		ddPaymentPeriodUnit.SelectedValue = instance.PeriodUnit;
		// "F2" always shows two decimals, so 9.5 displays as "9.50".
		txtPricePerPeriod.Text = instance.PricePerPeriod.ToString("F2");
		ddCurrency.SelectedValue = instance.Currency;
		txtDescription.Text = instance.Description;
	}

	protected override void FillInstanceFromControls(ref PaymentSchema instance)
	{
		Int16 iPeriod;
		// Unparsable text such as "40000" (over Int16's 32767) leaves Period unchanged instead of
		// throwing.
		if (Int16.TryParse(txtPeriod.Text, out iPeriod))
			instance.Period = iPeriod;
		instance.PeriodUnit = ddPaymentPeriodUnit.SelectedValue;
		Decimal iPricePerPeriod;
		if (Decimal.TryParse(txtPricePerPeriod.Text, out iPricePerPeriod))
			instance.PricePerPeriod = iPricePerPeriod;
		instance.Currency = ddCurrency.SelectedValue;
		instance.Description = txtDescription.Text;

		// Every saved schema is set to recurring PayPal, whatever the form holds.
		instance.IsRecurring = true;
		instance.Method = PaymentMethod.PayPal;
	}

	public override void ClearControl()
	{
		base.ClearControl();
		ddCurrency.ClearControl();
	}



	protected void Page_Load(object sender, EventArgs e)
	{
	}
	protected void cbPeriod_ServerValidate(object source, ServerValidateEventArgs args)
	{
		Int16 iTryPeriod;
		// "-5" passes, but "1.5" or "40000" fail.
		args.IsValid = Int16.TryParse(args.Value, out iTryPeriod);
	}
	protected void cbPricePerPeriod_ServerValidate(object source, ServerValidateEventArgs args)
	{
		Decimal iTryPrice;
		// Parsing uses the current culture's decimal separator.
		args.IsValid = Decimal.TryParse(args.Value, out iTryPrice);
	}
}
