/*
 * Edits a Customer record in a form of text boxes, an email control, a country drop-down and a
 * checkbox, handing the record's loading and saving to the generic edit base through the Manager
 * property, which returns CustomerManager.Instance. FillControlsFromInstance copies the customer's
 * fields into the controls, and FillInstanceFromControls copies them back. Validation gives a
 * customer with no ID a new one from the manager. Clearing resets the country to a configured
 * default.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;
using MediaLibrarianCore;

public class Root_Admin_Controls_editCustomer : CssBasedEditUserControl<Customer, string> 
{
    protected TextBoxPlus txtFirstName;
    protected TextBoxPlus txtLastName;
    protected UserControls.Controls_txtEmail txtEmail1;
    protected TextBoxPlus txtStreet;
    protected TextBoxPlus txtCity;
    protected TextBoxPlus txtState;
    protected TextBoxPlus txtZip;
    protected Controls_ddCountry ddCountry;
    protected MediaLibrarianWeb.CustomWebControls.FixedCheckBox cbAddressConfirmed;

	protected ProfileCommon Profile
	{
		get { return (ProfileCommon)Context.Profile; }

	}

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }

    }

    protected override BaseManager<Customer, string> Manager
    {
        get { return CustomerManager.Instance; }
    }


    protected override void FillControlsFromInstance(Customer instance)
    {
        // Clearing first means a null instance leaves an empty form with the default country, and
        // no value from a customer shown earlier remains.
        ClearControl();
        if (instance == null) return;

		txtFirstName.Text = instance.FirstName;
		txtLastName.Text = instance.LastName;
		txtEmail1.Text = instance.Email;
		txtStreet.Text = instance.Street;
		txtCity.Text = instance.City;
		txtState.Text = instance.State;
		txtZip.Text = instance.Zip;
		// The stored country is applied as the drop-down's selected value, so it has to match one
		// of the drop-down's item values.
		ddCountry.SelectedValue = instance.Country;
		cbAddressConfirmed.Checked = instance.AddressConfirmed;
		
    }

    /// <summary>
    /// Every edited field is written onto the passed instance, which must not be null because it is
    /// dereferenced without a check.
    /// </summary>
    protected override void FillInstanceFromControls(ref Customer instance)
    {
        instance.FirstName = txtFirstName.Text;
		instance.LastName = txtLastName.Text;
		instance.Email = txtEmail1.Text;
		instance.Street = txtStreet.Text;
		instance.City = txtCity.Text;
		instance.State = txtState.Text;
		instance.Zip = txtZip.Text;
		instance.Country = ddCountry.SelectedValue;
		instance.AddressConfirmed = cbAddressConfirmed.Checked;
		
    }


    protected override void OnValidateCurrentObject(ValidateObjectArgs<Customer> args)
    {
        base.OnValidateCurrentObject(args);
        // The base validation runs first, and a null object then throws instead of being reported
        // as invalid.
        if (args.DataObject == null) 
            throw new InvalidOperationException("Invalid Customer to save.");
        // Generate ID for new object:
        if (string.IsNullOrEmpty(args.DataObject.CustomerID))
            args.DataObject.CustomerID = ((CustomerManager)Manager).GenerateCustomerID();
        // This is set after the base call, so it replaces whatever validity the base assigned.
        args.IsValid = true;
    }

    public override void ClearControl()
    {
        base.ClearControl();
        // After the base has cleared the fields, the country goes to the configured default
        // instead of staying blank.
        ddCountry.SelectedValue = MediaLibrarianCore.Helpers.ConfigHelper.DefaultCountry;
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
