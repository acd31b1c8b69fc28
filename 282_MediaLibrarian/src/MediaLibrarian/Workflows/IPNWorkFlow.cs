/*
 * Checks an incoming PayPal IPN post by sending it back to PayPal for verification, then validates
 * the form fields and updates subscription records to match the notification. The root sequence
 * runs a rule-set policy, then Handshake, then an if/else. Only a verified handshake goes on to
 * logging, CheckTransactionData and a switch on the transaction type. The activities pass state
 * through private fields: CheckTransactionData loads the site, payment schema, subscription level
 * and transaction type, and ProcessPayment adds the customer and transaction that the later
 * payment branches need. Customer and transaction rows are created or updated through
 * Wilson.ORMapper's object space.
 */
using System;
using System.Web;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Net.Mail;
using System.Diagnostics;
using System.ComponentModel;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Workflow.Activities;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

using Wilson.ORMapper;
using MediaLibrarianCore;
using MediaLibrarianCore.Mail;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.PayPal;
using IxraToMailMessage = MediaLibrarianCore.Mail.MediaLibrarianMailMessage;
using IxraToSmtpClient = MediaLibrarianCore.Mail.MediaLibrarianSmtpClient;

namespace MediaLibrarian.Workflows
{
    /// <summary>
    /// Hosted as a workflow service: InitializeComponent attaches WorkflowServiceAttributes, and
    /// each step is a CodeActivity whose ExecuteCode handler is one of the private methods below.
    /// </summary>
    public sealed class IPNWorkFlow : SequentialWorkflowActivity
    {
        /// <summary>
        /// Builds the whole activity tree, so every branch and handler exists before the runtime
        /// executes the workflow.
        /// </summary>
        public IPNWorkFlow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts false and is set only by Handshake. A failed or skipped handshake therefore
        /// leaves it false.
        /// </summary>
        private bool _validHandshake = false;
        /// <summary>
        /// Filled by CheckTransactionData and read by the payment and cancel handlers. Those
        /// handlers run only after it, inside the valid-handshake branch.
        /// </summary>
        private SubscriptionTransactionType _subscriptionTransactionType;
        private Site _siteObject;
        private PaymentSchema _paymentSchema;
        private SubscriptionLevel _subscriptionLevel;
        /// <summary>
        /// Set by ProcessPayment so ProcessPaymentCompleted and ProcessPaymentNotCompleted, which
        /// run right after it in the payment branch, can use the saved records.
        /// </summary>
        private SubscriptionTransaction _subscriptionTransaction;
        private Customer _customer;

        private CodeActivity LogFormVariablesActivity;
        private CodeActivity ProcessPaymentNotCompletedActivity;
        private IfElseBranchActivity PaymentNotCompleted;
        private IfElseBranchActivity PaymentIsCompleted;
        private IfElseActivity PaymentCompleted;
        private CodeActivity ProcessPaymentCompletedActivity;
        private CodeActivity CheckPaymentFormDataActivity;
        private CodeActivity ProcessPaymentActivity;
        private CodeActivity ProcessCancelActivity;
        private IfElseBranchActivity TransactionCancelOrEOT;
        private IfElseBranchActivity TransactionPayment;
        private IfElseBranchActivity TransactionSignup;
        private IfElseActivity TransactionType;
        private IfElseBranchActivity TransactionOther;
        private CodeActivity CheckTransactionDataActivity;
        private PolicyActivity CheckValidObjectsActivity;
        private CancellationHandlerActivity cancellationHandlerActivity1;
        private FaultHandlersActivity faultHandlersActivity1;
        private IfElseBranchActivity HandshakeIsNotValid;
        private IfElseBranchActivity HandshakeIsValid;
        private IfElseActivity IsHandshakeValid;
        private CodeActivity HandshakeActivity;

        /// <summary>
        /// Workflow parameter carrying the HttpContext whose form is read by getFormData, and the
        /// path of the payment-not-completed email template.
        /// </summary>
        public static readonly DependencyProperty InputProperty = DependencyProperty.Register("Input", typeof(IPNWorkflowInput), typeof(IPNWorkFlow));
        public IPNWorkflowInput Input
        {
            get
            {
                return (IPNWorkflowInput)base.GetValue(InputProperty);
            }
            set
            {
                this.SetValue(InputProperty, value);
            }
        }

        /// <summary>
        /// Result returned to the host. ProcessPayment sets PaymentReceived on it.
        /// </summary>
        public static readonly DependencyProperty OutputProperty = DependencyProperty.Register("Output", typeof(IPNWorkflowOutput), typeof(IPNWorkFlow));
        public IPNWorkflowOutput Output
        {
            get
            {
                return (IPNWorkflowOutput)base.GetValue(OutputProperty);
            }
            set
            {
                this.SetValue(OutputProperty, value);
            }
        }



        /// <summary>
        /// Catches every exception, so a logging failure never stops processing of a verified
        /// notification.
        /// </summary>
        private void LogFormVariables(object sender, EventArgs e)
        {
            try
            {
                FileLogger.WriteEntry("### Valid PayPal IPN #######", Input.HttpContext.Request.Form);
            }
            catch
            {
                // ignored.
            }
        }



        /// <summary>
        /// Echoes the raw request body back to the configured endpoint with the validation command
        /// added, and counts the handshake as valid only if the reply is exactly "VERIFIED".
        /// </summary>
        private void Handshake(object sender, EventArgs e)
        {
            // The UseSandbox setting picks the test endpoint or the live one.
            var path = ConfigHelper.PayPal.UseSandbox ? ConfigHelper.PayPal.SandboxUrl : ConfigHelper.PayPal.RegularUrl;

            // Read form from PayPal
            var req = (HttpWebRequest) WebRequest.Create(path);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            // Reads exactly ContentLength bytes of the posted body, so the echo matches what was
            // received rather than a re-encoding of the parsed form.
            var param = Input.HttpContext.Request.BinaryRead(Input.HttpContext.Request.ContentLength);
            var text = Encoding.ASCII.GetString(param);
            text += "&cmd=_notify-validate"; // Append validation command

            // Send back to PayPal for verification
            req.ContentLength = text.Length;
            var sw = new StreamWriter(req.GetRequestStream(), Encoding.ASCII);
            sw.Write(text);
            // Closing the writer sends the request body, which has to happen before GetResponse is
            // called.
            sw.Close();
            var sr = new StreamReader(req.GetResponse().GetResponseStream());
            var response = sr.ReadToEnd();
            sr.Close();

            // Ordinal, case-sensitive match: "INVALID", an empty reply or "verified" in lower case
            // all leave the flag false. Network errors are not caught here and leave the activity
            // as exceptions.
            _validHandshake = response == "VERIFIED";
        }

        /// <summary>
        /// Loads the objects the later branches depend on and throws WorkflowException at the first
        /// missing or unknown value. Nothing is saved, so a failure here leaves the database
        /// untouched.
        /// </summary>
        private void CheckTransactionData(object sender, EventArgs e)
        {
            // Exact, case-sensitive string comparison, so a receiver_email differing only in
            // letter case is rejected.
            if(getFormData("receiver_email") != ConfigHelper.PayPal.BusinessEmail)
            {
                throw new WorkflowException("Receiver email does not match primary business email.");
            }

            // Parses txn_type into the enum without regard to case. Empty or unknown values throw.
            if(!EnumHelper.TryParseEnum(getFormData("txn_type"), true, out _subscriptionTransactionType))
            {
                throw new WorkflowException(string.Format("{0} was an invalid transaction type", getFormData("txn_type")));
            }

            // custom data is in the format [site name][$][payment schema ID]
            string siteName;
            Guid paymentSchemaID;
            // Example: "mysite$" followed by a GUID gives siteName "mysite" and that GUID. A
            // custom value with no '$' part gives the site name and Guid.Empty.
            parseCustomData(getFormData("custom"), out siteName, out paymentSchemaID);

            if (string.IsNullOrEmpty(siteName))
            {
                throw new WorkflowException("Site name is null or empty.");
            }

            _siteObject = SiteManager.Instance.Retrieve(siteName);
            if(_siteObject == null)
            {
                throw new WorkflowException(string.Format("Site '{0}' does not exist.", siteName));
            }

            // The result is not checked. Later code handles a null schema: ProcessPayment then
            // reports no payment, and new transactions get no Amount.
            _paymentSchema = PaymentSchemaManager.Instance.Retrieve(paymentSchemaID);

            // item_number is taken as the subscription level ID and looked up as a string.
            var subscriptionLevelID = getFormData("item_number");
            if(string.IsNullOrEmpty(subscriptionLevelID))
            {
                throw new WorkflowException("Invalid form data. Missing item number (subscription level id).");
            }

            _subscriptionLevel = SubscriptionLevelManager.Instance.Retrieve(subscriptionLevelID);
            if(_subscriptionLevel == null)
            {
                throw new WorkflowException(string.Format("Invalid form data. Subscription Level with ID '{0}' does not exist.", subscriptionLevelID));
            }
        }

        /// <summary>
        /// Runs only on the payment branch, before ProcessPayment. It makes sure the identifiers
        /// used for saving and matching are present, treating empty values the same as missing
        /// ones.
        /// </summary>
        private void CheckPaymentFormData(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(getFormData("txn_id")))
            {
                throw new WorkflowException("Invalid form data. Missing transaction id.");
            }

            if (string.IsNullOrEmpty(getFormData("payer_id")))
            {
                throw new WorkflowException("Invalid form data. Missing payer id.");
            }

            if (string.IsNullOrEmpty(getFormData("subscr_id")))
            {
                throw new WorkflowException("Invalid form data. Missing subscription id.");
            }

            if (string.IsNullOrEmpty(getFormData("payer_email")))
            {
                throw new WorkflowException("Invalid form data. Missing payer email.");
            }

        }

        /// <summary>
        /// Creates or updates the customer and the transaction keyed by txn_id, then decides
        /// PaymentReceived. Example: schema price 10.00 USD, mc_gross 10.00, mc_currency USD,
        /// status Completed, with the schema in the level's list, gives true. An mc_gross of 9.99
        /// gives false. A missing mc_gross leaves PaymentGross null, so the lifted &gt;= comparison
        /// gives false.
        /// </summary>
        private void ProcessPayment(object sender, EventArgs e)
        {
            Customer customer;
            SubscriptionTransaction subscriptionTransaction;
            SaveCustomerWithSubscriptionTransaction(getFormData("payer_id"), getFormData("txn_id"), _siteObject, _subscriptionLevel, _subscriptionTransactionType, _paymentSchema, out customer, out subscriptionTransaction);
            // Received only when the payment is completed and pays the full price, in its currency, of
            // one of the chosen level's payment schemas.
            Output.PaymentReceived = subscriptionTransaction.PaymentStatus.HasValue && subscriptionTransaction.PaymentStatus.Value == PaymentStatus.Completed
                && _paymentSchema != null && _subscriptionLevel.PaymentSchemaList.Any(paymentSchema => paymentSchema.PaymentSchemaID == _paymentSchema.PaymentSchemaID)
                && subscriptionTransaction.PaymentGross >= _paymentSchema.PricePerPeriod && subscriptionTransaction.Currency == _paymentSchema.Currency;
            // Kept in fields for the PaymentCompleted if/else that follows in the same branch.
            _subscriptionTransaction = subscriptionTransaction;
            _customer = customer;
        }

        /// <summary>
        /// Moves the site to the paid level and pushes its end date to the transaction's renewal
        /// date, then saves. It needs ProcessPayment to have set _subscriptionTransaction first.
        /// </summary>
        private void ProcessPaymentCompleted(object sender, EventArgs e)
        {
            _siteObject.SubscriptionLevelObject = _subscriptionLevel;
            _siteObject.SubscriptionEnds = _subscriptionTransaction.GetRenewalDate();
            SiteManager.Instance.Save(_siteObject);
        }

        /// <summary>
        /// The site loses its level only if it currently holds the level in this notification. A
        /// failed payment for a different level leaves the site's current subscription alone.
        /// </summary>
        private void ProcessPaymentNotCompleted(object sender, EventArgs e)
        {
            if (_siteObject.SubscriptionLevelID == _subscriptionLevel.SubscriptionLevelID)
            {
                SiteManager.Instance.RemoveSubscriptionLevel(_siteObject);
                // Re-fetches the site through the object space after the level is removed, so the
                // email below is built from the site as stored now.
                _siteObject = (Site)DataManager.ObjectSpace.Resync(_siteObject);
            }

            // Notifies the business address, not the payer, using the customer and transaction
            // saved by ProcessPayment.
            SendPaymentNotCompletedEmail(_siteObject, _subscriptionLevel, _subscriptionTransaction, _customer);
        }

        /// <summary>
        /// Used for cancel or end-of-term notices. It removes the level if the site holds it, then
        /// records a transaction with a generated ID of "END" plus 14 random characters, so each
        /// such notice normally inserts a new transaction row. CheckPaymentFormData does not run on
        /// this branch, so an empty payer_id fails in SaveCustomerWithSubscriptionTransaction.
        /// </summary>
        private void ProcessCancel(object sender, EventArgs e)
        {
            if (_siteObject.SubscriptionLevelID == _subscriptionLevel.SubscriptionLevelID)
            {
                SiteManager.Instance.RemoveSubscriptionLevel(_siteObject);
                _siteObject = (Site)DataManager.ObjectSpace.Resync(_siteObject);
            }

            Customer customer;
            SubscriptionTransaction subscriptionTransaction;
            SaveCustomerWithSubscriptionTransaction(getFormData("payer_id"), "END" + TextHelper.GenerateRandomString(14), _siteObject, _subscriptionLevel, _subscriptionTransactionType,  _paymentSchema, out customer, out subscriptionTransaction);
        }

        private void HandleInvalidHttpContext()
        {
            // just throw an exception
            throw new InvalidOperationException("Valid HttpContext is required");
        }

        /// <summary>
        /// Checks every argument before doing any work. It loads the template text, fills its
        /// placeholders and sends it as UTF-8 plain text through the application's SMTP client.
        /// </summary>
        private void SendPaymentNotCompletedEmail(Site siteObject, SubscriptionLevel subscriptionLevel, SubscriptionTransaction subscriptionTransaction, Customer customer)
        {
            if (siteObject == null) throw new ArgumentNullException("siteObject", "Invalid siteObject while sending payment not completed email.");
            if (subscriptionLevel == null) throw new ArgumentNullException("subscriptionLevel", "Invalid subscriptionLevel while sending payment not completed email.");
            if (subscriptionTransaction == null) throw new ArgumentNullException("subscriptionTransaction", "Invalid subscriptionTransaction while sending payment not completed email.");
            if (customer == null) throw new ArgumentNullException("customer", "Invalid customer while sending payment not completed email.");
            IxraToMailMessage mail = new IxraToMailMessage();
            mail.AddTOAddresses(ConfigHelper.PayPal.BusinessEmail);
            mail.Subject = "Subscription payment not completed on " + ConfigHelper.RootSite.Name;
            mail.BodyEncoding = Encoding.UTF8;
            mail.IsBodyHtml = false;

            string text = FileUtils.ReadAllTextFromURL(Input.EmailSubscriptionPaymentNotCompletedFilePath, true);

            text = replaceVariables(text, siteObject, subscriptionLevel, subscriptionTransaction, customer);

            mail.Body = text;

            IxraToSmtpClient smtpClient = new IxraToSmtpClient();
            smtpClient.Send(mail);
        }

        /// <summary>
        /// Each %Name% token is matched as a regex, ignoring case, so "%site%" is replaced too. A
        /// null or empty template is returned unchanged. A gross of 12.50 in USD is shown as "12.50
        /// USD". A missing gross or pending reason is shown as "[unknown]".
        /// </summary>
        private string replaceVariables(string text, Site siteObject, SubscriptionLevel subscriptionLevel, SubscriptionTransaction subscriptionTransaction, Customer customer)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            text = Regex.Replace(text, "%Site%", siteObject.SiteName, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%RootSiteURL%", ConfigHelper.RootSite.URL, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%Customer%", customer.FirstName + " " + customer.LastName, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%SubscriptionName%", subscriptionLevel.Name, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%TransactionID%", subscriptionTransaction.SubscriptionTransactionID, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%PaymentAmount%", subscriptionTransaction.PaymentGross.HasValue ? (subscriptionTransaction.PaymentGross.Value.ToString() + " " + subscriptionTransaction.Currency) : "[unknown]", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%PendingReason%", subscriptionTransaction.PaymentPendingReason.HasValue ? subscriptionTransaction.PaymentPendingReason.Value.ToString() : "[unknown]", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%PayPalBusinessEmail%", ConfigHelper.PayPal.BusinessEmail, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%RootSiteName%", ConfigHelper.RootSite.Name, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "%RootAdminSitesURL%", URLs.ResolveToExternal(URLs.RootAdminSitesURL), RegexOptions.IgnoreCase);
            return text;
        }

        /// <summary>
        /// Upserts the customer keyed by payer_id, then the transaction keyed by the given ID.
        /// Existing rows are updated from a fresh untracked copy built from the form, and new rows
        /// are created tracked as inserted. The customer is saved first because a new transaction
        /// references it.
        /// </summary>
        private void SaveCustomerWithSubscriptionTransaction(string customerID, string subscriptionTransactionID, Site siteObject, SubscriptionLevel subscriptionLevel, SubscriptionTransactionType subscriptionTransactionType, PaymentSchema paymentSchema, out Customer customer, out SubscriptionTransaction subscriptionTransaction)
        {
            if (string.IsNullOrEmpty(customerID)) throw new ArgumentNullException("customerID", "Invalid customerID while saving customer with subscription transaction.");
            if (string.IsNullOrEmpty(subscriptionTransactionID)) throw new ArgumentNullException("subscriptionTransactionID", "Invalid subscriptionTransactionID while saving customer with subscription transaction.");
            if(subscriptionLevel == null) throw new ArgumentNullException("subscriptionLevel", "Invalid subscriptionLevel while saving customer with subscription transaction.");
            if (siteObject == null) throw new ArgumentNullException("siteObject", "Invalid siteObject while saving customer with subscription transaction.");

            Customer existingCustomer = CustomerManager.Instance.Retrieve(customerID);
            if(existingCustomer != null)
            {
                // update the existing customer
                Customer cust = CreateCustomerWithoutTracking(customerID);
                // The untracked copy only carries data. The tracked existing instance is the one
                // that gets saved.
                existingCustomer.CopyDataFrom(cust);
                customer = existingCustomer;
            }
            else
            {
                // Only a newly created customer is linked to this site. An existing customer's
                // site list is not changed here.
                customer = CreateCustomer(customerID, siteObject);
            }

            CustomerManager.Instance.Save(customer, true);

            SubscriptionTransaction existingSubscriptionTransaction = SubscriptionTransactionManager.Instance.Retrieve(subscriptionTransactionID);
            if(existingSubscriptionTransaction != null)
            {
                // update the existing subscription transaction
                SubscriptionTransaction sbt = CreateSubscriptionTransactionWithoutTracking(subscriptionTransactionID, subscriptionTransactionType, paymentSchema);
                existingSubscriptionTransaction.CopyNonEmptyDataFrom(sbt);
                subscriptionTransaction = existingSubscriptionTransaction;
            }
            else
            {
                subscriptionTransaction = CreateSubscriptionTransaction(subscriptionTransactionID, siteObject, customer, subscriptionLevel, subscriptionTransactionType, paymentSchema);
            }

            SubscriptionTransactionManager.Instance.Save(subscriptionTransaction);
        }

        /// <summary>
        /// Builds a customer from the form without registering it in the object space.
        /// AddressConfirmed is true only when address_status equals "confirmed", ignoring case. A
        /// missing status gives false.
        /// </summary>
        private Customer CreateCustomerWithoutTracking(string customerID)
        {
            if (customerID == null) throw new ArgumentNullException("customerID");
            // assemble a not-tracked Customer object
            Customer customer = new Customer(customerID, false);
            customer.Email = getFormData("payer_email");
            customer.FirstName = getFormData("first_name");
            customer.LastName = getFormData("last_name");
            customer.Street = getFormData("address_street");
            customer.City = getFormData("address_city");
            customer.State = getFormData("address_state");
            customer.Zip = getFormData("address_zip");
            customer.Country = getFormData("address_country");
            customer.AddressConfirmed = string.Compare(getFormData("address_status"), "confirmed", true) == 0;
            return customer;
        }

        private Customer CreateCustomer(string customerID, Site siteObject)
        {
            if (string.IsNullOrEmpty(customerID)) throw new ArgumentNullException("customerID", "Invalid customerID while creating Customer.");
            if (siteObject == null) throw new ArgumentNullException("siteObject", "Invalid Site while creating Customer object from form data.");

            Customer customer = CreateCustomerWithoutTracking(customerID);
            // Starts tracking as inserted only if the object space does not already know the
            // object, so the same object is never registered twice.
            if (DataManager.ObjectSpace.GetObjectState(customer) == ObjectState.Unknown)
            {
                DataManager.ObjectSpace.StartTracking(customer, InitialState.Inserted);
            }

            customer.SiteList.Add(siteObject);
            return customer;
        }

        private SubscriptionTransaction CreateSubscriptionTransaction(string id, Site siteObject, Customer customer, SubscriptionLevel subscriptionLevel, SubscriptionTransactionType subscriptionTransactionType, PaymentSchema paymentSchema)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException("id", "Invalid SubscriptionTransaction ID while creating SubscriptionTransaction from form data.");
            if (siteObject == null) throw new ArgumentNullException("siteObject", "Invalid siteObject while creating SubscriptionTransaction from form data.");
            if (customer == null) throw new ArgumentNullException("customer", "Invalid Customer while creating SubsctiptionTransaction from form data.");
            if (subscriptionLevel == null) throw new ArgumentNullException("subscriptionLevel", "Invalid SubscriptionLevel while creating SubscriptionTransaction from form data.");
            SubscriptionTransaction subscriptionTransaction = CreateSubscriptionTransactionWithoutTracking(id, subscriptionTransactionType, paymentSchema);
            // Same tracking rule as in CreateCustomer. The site, level and customer links are set
            // only on newly created transactions.
            if (DataManager.ObjectSpace.GetObjectState(subscriptionTransaction) == ObjectState.Unknown)
            {
                DataManager.ObjectSpace.StartTracking(subscriptionTransaction, InitialState.Inserted);
            }

            subscriptionTransaction.SubscriptionLevelObject = subscriptionLevel;
            subscriptionTransaction.CustomerObject = customer;
            subscriptionTransaction.SiteObject = siteObject;
            return subscriptionTransaction;
        }

        /// <summary>
        /// Fills every transaction field from the form. Amount comes from the payment schema price,
        /// not from the form. Currency falls back to ConfigHelper.DefaultCurrency when mc_currency
        /// is missing or not a known value. Fee and gross are set only when they parse as amounts.
        /// Both StartOrCancelDate and PaymentDate come from payment_date.
        /// </summary>
        private SubscriptionTransaction CreateSubscriptionTransactionWithoutTracking(string id, SubscriptionTransactionType subscriptionTransactionType, PaymentSchema paymentSchema)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentNullException("id", "Invalid SubscriptionTransaction ID while creating SubscriptionTransaction.");
            SubscriptionTransaction subscriptionTransaction = new SubscriptionTransaction(id, false);
            subscriptionTransaction.TransactionType = subscriptionTransactionType;
            subscriptionTransaction.StartOrCancelDate = PayPalHelper.ParseDate(getFormData("payment_date"));

            subscriptionTransaction.Period = getPeriod(paymentSchema);
            Int16? period;
            PaymentPeriodUnit periodUnit;
            // The period and unit that end up on the transaction come from this call. Example:
            // period3 "1 M" gives period 1 and unit M. An empty period3 takes both values from the
            // schema.
            parsePeriodAndUnit(getFormData("period3"), paymentSchema, out period, out periodUnit);
            subscriptionTransaction.Period = period;
            subscriptionTransaction.PeriodUnit = periodUnit;

            if (paymentSchema != null)
            {
                subscriptionTransaction.Amount = paymentSchema.PricePerPeriod;
            }
            subscriptionTransaction.Currency = EnumHelper.GetEnumOrDefault(getFormData("mc_currency"), true, ConfigHelper.DefaultCurrency);
            subscriptionTransaction.IsRecurring = true;
            subscriptionTransaction.PaymentDate = PayPalHelper.ParseDate(getFormData("payment_date"));
            subscriptionTransaction.PaymentType = EnumHelper.GetEnumOrNull<PaymentType>(getFormData("payment_type"), true);
            subscriptionTransaction.PaymentStatus = EnumHelper.GetEnumOrNull<PaymentStatus>(getFormData("payment_status"), true);
            subscriptionTransaction.PaymentPendingReason = EnumHelper.GetEnumOrNull<PaymentPendingReason>(getFormData("pending_reason"), true);
            var paymentFee = PayPalHelper.ParseAmount(getFormData("mc_fee"));
            if(paymentFee.HasValue)
            {
                subscriptionTransaction.PaymentFee = paymentFee.Value;
            }
            var paymentGross = PayPalHelper.ParseAmount(getFormData("mc_gross"));
            if(paymentGross.HasValue) 
            {
                subscriptionTransaction.PaymentGross = paymentGross.Value;
            }
            subscriptionTransaction.PayPalSubscriptionID = getFormData("subscr_id");
            return subscriptionTransaction;
        }

        /// <summary>
        /// Every form read goes through here. An empty form throws WorkflowException, and a missing
        /// key gives null. Values are HTML-decoded, so "&amp;amp;" becomes "&amp;".
        /// </summary>
        private string getFormData(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException("key");
            }
            var form = Input.HttpContext.Request.Form;
            if (form == null || form.Count == 0)
            {
                throw new WorkflowException("Invalid form data. Can not be null or empty.");
            }

            return HttpUtility.HtmlDecode(form[key]);
        }

        /// <summary>
        /// Returns the period3 number when it parses as Int16. Otherwise it returns the schema's
        /// period, or null. A value like "1 M" does not parse as Int16, so it falls back to the
        /// schema.
        /// </summary>
        private Int16? getPeriod(PaymentSchema paymentSchema)
        {
            Int16 period;
            if(Int16.TryParse(getFormData("period3"), out period))
            {
                return period;
            }
            
            if(paymentSchema != null)
            {
                return paymentSchema.Period;
            }

            return null;
        }

        /// <summary>
        /// Defaults to a null period and unit M. It splits the text on spaces: the first token
        /// becomes the period if it is numeric, and the second is parsed as the unit, ignoring
        /// case. Example: "2 M" gives 2 and M, while "abc" gives null and M.
        /// </summary>
        private void parsePeriodAndUnit(string text, PaymentSchema paymentSchema, out Int16? period, out PaymentPeriodUnit unit)
        {
            period = null;
            unit = PaymentPeriodUnit.M; // default to month
            string p3 = getFormData("period3");
            if(string.IsNullOrEmpty(p3))
            {
                if (paymentSchema != null)
                {
                    period = paymentSchema.Period;
                    unit = paymentSchema.PeriodUnit;
                }
                return;
            }
            string[] _values = text.Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (_values == null || _values.Length == 0)
            {
                return;
            }
            short _period;
            if (Int16.TryParse(_values[0], out _period))
            {
                period = _period;
            }
            if (_values.Length > 1)
            {
                EnumHelper.TryParseEnum(_values[1], true, out unit);
            }
        }

        /// <summary>
        /// Splits on '$' and drops empty pieces, so "site$" gives "site" with Guid.Empty and
        /// "$site" also gives "site". An empty input leaves an empty name, which
        /// CheckTransactionData rejects.
        /// </summary>
        private void parseCustomData(string customData, out string siteName, out Guid paymentSchemaID)
        {
            siteName = string.Empty;
            paymentSchemaID = Guid.Empty;
            if(string.IsNullOrEmpty(customData))
            {
                return;
            }
            string[] values = customData.Split("$".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (values == null || values.Length == 0)
            {
                return;
            }
            siteName = values[0];
            if(values.Length > 1)
            {
                GuidHelper.TryParseGuid(values[1], out paymentSchemaID);
            }
        }

        /// <summary>
        /// Wires the tree: policy "Rule Set1", then Handshake, then IsHandshakeValid. In each
        /// IfElseActivity the first branch whose named rule condition holds runs, and a branch with
        /// no condition acts as the else. HandshakeIsNotValid and TransactionOther are empty else
        /// branches, so those notices do nothing. TransactionSignup is tested before the payment
        /// and cancel branches but contains no activities. Changing the order in which branches are
        /// added changes which one wins. CanModifyActivities is switched off at the end to lock the
        /// tree.
        /// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            RuleConditionReference paymentCompletedCondition = new RuleConditionReference();
            RuleConditionReference transactionCancelCondition = new RuleConditionReference();
            RuleConditionReference transactionPaymentCondition = new RuleConditionReference();
            RuleConditionReference transactionSignupCondition = new RuleConditionReference();
            RuleConditionReference validHandshakeCondition = new RuleConditionReference();
            RuleSetReference checkValidObjectsRuleSet = new RuleSetReference();
            WorkflowServiceAttributes serviceAttributes = new WorkflowServiceAttributes();
            this.ProcessPaymentNotCompletedActivity = new CodeActivity();
            this.ProcessPaymentCompletedActivity = new CodeActivity();
            this.PaymentNotCompleted = new IfElseBranchActivity();
            this.PaymentIsCompleted = new IfElseBranchActivity();
            this.ProcessCancelActivity = new CodeActivity();
            this.PaymentCompleted = new IfElseActivity();
            this.ProcessPaymentActivity = new CodeActivity();
            this.CheckPaymentFormDataActivity = new CodeActivity();
            this.TransactionOther = new IfElseBranchActivity();
            this.TransactionCancelOrEOT = new IfElseBranchActivity();
            this.TransactionPayment = new IfElseBranchActivity();
            this.TransactionSignup = new IfElseBranchActivity();
            this.TransactionType = new IfElseActivity();
            this.CheckTransactionDataActivity = new CodeActivity();
            this.LogFormVariablesActivity = new CodeActivity();
            this.HandshakeIsNotValid = new IfElseBranchActivity();
            this.HandshakeIsValid = new IfElseBranchActivity();
            this.cancellationHandlerActivity1 = new CancellationHandlerActivity();
            this.faultHandlersActivity1 = new FaultHandlersActivity();
            this.IsHandshakeValid = new IfElseActivity();
            this.HandshakeActivity = new CodeActivity();
            this.CheckValidObjectsActivity = new PolicyActivity();
            // 
            // ProcessPaymentNotCompletedActivity
            // 
            this.ProcessPaymentNotCompletedActivity.Name = "ProcessPaymentNotCompletedActivity";
            this.ProcessPaymentNotCompletedActivity.ExecuteCode += new EventHandler(this.ProcessPaymentNotCompleted);
            // 
            // ProcessPaymentCompletedActivity
            // 
            this.ProcessPaymentCompletedActivity.Name = "ProcessPaymentCompletedActivity";
            this.ProcessPaymentCompletedActivity.ExecuteCode += new EventHandler(this.ProcessPaymentCompleted);
            // 
            // PaymentNotCompleted
            // 
            this.PaymentNotCompleted.Activities.Add(this.ProcessPaymentNotCompletedActivity);
            this.PaymentNotCompleted.Name = "PaymentNotCompleted";
            // 
            // PaymentIsCompleted
            // 
            this.PaymentIsCompleted.Activities.Add(this.ProcessPaymentCompletedActivity);
            paymentCompletedCondition.ConditionName = "PaymentCompletedCondition";
            this.PaymentIsCompleted.Condition = paymentCompletedCondition;
            this.PaymentIsCompleted.Name = "PaymentIsCompleted";
            // 
            // ProcessCancelActivity
            // 
            this.ProcessCancelActivity.Name = "ProcessCancelActivity";
            this.ProcessCancelActivity.ExecuteCode += new EventHandler(this.ProcessCancel);
            // 
            // PaymentCompleted
            // 
            this.PaymentCompleted.Activities.Add(this.PaymentIsCompleted);
            this.PaymentCompleted.Activities.Add(this.PaymentNotCompleted);
            this.PaymentCompleted.Name = "PaymentCompleted";
            // 
            // ProcessPaymentActivity
            // 
            this.ProcessPaymentActivity.Name = "ProcessPaymentActivity";
            this.ProcessPaymentActivity.ExecuteCode += new EventHandler(this.ProcessPayment);
            // 
            // CheckPaymentFormDataActivity
            // 
            this.CheckPaymentFormDataActivity.Name = "CheckPaymentFormDataActivity";
            this.CheckPaymentFormDataActivity.ExecuteCode += new EventHandler(this.CheckPaymentFormData);
            // 
            // TransactionOther
            // 
            this.TransactionOther.Name = "TransactionOther";
            // 
            // TransactionCancelOrEOT
            // 
            this.TransactionCancelOrEOT.Activities.Add(this.ProcessCancelActivity);
            transactionCancelCondition.ConditionName = "TransactionCancelCondition";
            this.TransactionCancelOrEOT.Condition = transactionCancelCondition;
            this.TransactionCancelOrEOT.Name = "TransactionCancelOrEOT";
            // 
            // TransactionPayment
            // 
            this.TransactionPayment.Activities.Add(this.CheckPaymentFormDataActivity);
            this.TransactionPayment.Activities.Add(this.ProcessPaymentActivity);
            this.TransactionPayment.Activities.Add(this.PaymentCompleted);
            transactionPaymentCondition.ConditionName = "TransactionPaymentCondition";
            this.TransactionPayment.Condition = transactionPaymentCondition;
            this.TransactionPayment.Name = "TransactionPayment";
            // 
            // TransactionSignup
            // 
            transactionSignupCondition.ConditionName = "TransactionSignupCondition";
            this.TransactionSignup.Condition = transactionSignupCondition;
            this.TransactionSignup.Name = "TransactionSignup";
            // 
            // TransactionType
            // 
            this.TransactionType.Activities.Add(this.TransactionSignup);
            this.TransactionType.Activities.Add(this.TransactionPayment);
            this.TransactionType.Activities.Add(this.TransactionCancelOrEOT);
            this.TransactionType.Activities.Add(this.TransactionOther);
            this.TransactionType.Name = "TransactionType";
            // 
            // CheckTransactionDataActivity
            // 
            this.CheckTransactionDataActivity.Name = "CheckTransactionDataActivity";
            this.CheckTransactionDataActivity.ExecuteCode += new EventHandler(this.CheckTransactionData);
            // 
            // LogFormVariablesActivity
            // 
            this.LogFormVariablesActivity.Name = "LogFormVariablesActivity";
            this.LogFormVariablesActivity.ExecuteCode += new EventHandler(this.LogFormVariables);
            // 
            // HandshakeIsNotValid
            // 
            this.HandshakeIsNotValid.Name = "HandshakeIsNotValid";
            // 
            // HandshakeIsValid
            // 
            this.HandshakeIsValid.Activities.Add(this.LogFormVariablesActivity);
            this.HandshakeIsValid.Activities.Add(this.CheckTransactionDataActivity);
            this.HandshakeIsValid.Activities.Add(this.TransactionType);
            validHandshakeCondition.ConditionName = "ValidHandshake";
            this.HandshakeIsValid.Condition = validHandshakeCondition;
            this.HandshakeIsValid.Name = "HandshakeIsValid";
            // 
            // cancellationHandlerActivity1
            // 
            this.cancellationHandlerActivity1.Name = "cancellationHandlerActivity1";
            // 
            // faultHandlersActivity1
            // 
            this.faultHandlersActivity1.Name = "faultHandlersActivity1";
            // 
            // IsHandshakeValid
            // 
            this.IsHandshakeValid.Activities.Add(this.HandshakeIsValid);
            this.IsHandshakeValid.Activities.Add(this.HandshakeIsNotValid);
            this.IsHandshakeValid.Name = "IsHandshakeValid";
            // 
            // HandshakeActivity
            // 
            this.HandshakeActivity.Description = "Handshakes with PayPal";
            this.HandshakeActivity.Name = "HandshakeActivity";
            this.HandshakeActivity.ExecuteCode += new EventHandler(this.Handshake);
            // 
            // CheckValidObjectsActivity
            // 
            this.CheckValidObjectsActivity.Name = "CheckValidObjectsActivity";
            checkValidObjectsRuleSet.RuleSetName = "Rule Set1";
            this.CheckValidObjectsActivity.RuleSetReference = checkValidObjectsRuleSet;
            serviceAttributes.ConfigurationName = "IxraTo.Workflows.IPNWorkFlow";
            serviceAttributes.Name = "IPNWorkFlow";
            // 
            // IPNWorkFlow
            // 
            this.Activities.Add(this.CheckValidObjectsActivity);
            this.Activities.Add(this.HandshakeActivity);
            this.Activities.Add(this.IsHandshakeValid);
            this.Activities.Add(this.faultHandlersActivity1);
            this.Activities.Add(this.cancellationHandlerActivity1);
            this.Name = "IPNWorkFlow";
            this.SetValue(ReceiveActivity.WorkflowServiceAttributesProperty, serviceAttributes);
            this.CanModifyActivities = false;
        }
    }
}
