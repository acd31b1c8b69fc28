using System;
using System.Collections.Generic;
using System.ComponentModel;
using Wilson.ORMapper;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A payer of subscriptions, keyed by the payer id PayPal gives.
    /// </summary>
    public class Customer
    {
        private IList<Site> _siteList;

        private Customer()
        {
        }

        /// <summary>
        /// A customer with the id; with startTracking it is tracked to be inserted at its save.
        /// </summary>
        public Customer(string customerID, bool startTracking)
        {
            if (customerID == null) throw new ArgumentNullException("customerID", "customerID can't be null");
            CustomerID = customerID;
            if (startTracking)
                DataManager.ObjectSpace.StartTracking(this, InitialState.Inserted);
        }

        [DataObjectField(true)]
        public string CustomerID { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// Whether PayPal confirmed the address.
        /// </summary>
        public bool AddressConfirmed { get; set; }

        /// <summary>
        /// The sites the customer pays for; loaded on first use and stored when the customer is
        /// saved.
        /// </summary>
        public IList<Site> SiteList
        {
            get
            {
                if (_siteList == null)
                    _siteList = CustomerManager.Instance.RetrieveSites(CustomerID);
                return _siteList;
            }
        }

        internal bool IsSiteListLoaded
        {
            get { return _siteList != null; }
        }

        /// <summary>
        /// Copies the name, e-mail and address of the other customer (not its id or sites).
        /// </summary>
        public void CopyDataFrom(Customer customer)
        {
            if (customer == null) throw new ArgumentNullException("customer", "customer can't be null");
            FirstName = customer.FirstName;
            LastName = customer.LastName;
            Email = customer.Email;
            Street = customer.Street;
            City = customer.City;
            State = customer.State;
            Zip = customer.Zip;
            Country = customer.Country;
            AddressConfirmed = customer.AddressConfirmed;
        }
    }

    /// <summary>
    /// Links a customer to a site it pays for.
    /// </summary>
    public class CustomerSite
    {
        public Guid CustomerSiteID { get; set; }

        public string CustomerID { get; set; }

        public string SiteName { get; set; }
    }
}
