using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Workflow.Runtime;
using MediaLibrarian.Tests.Host;
using MediaLibrarian.Workflows;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using PayPal;
using PrinoRen;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Subscriptions and payments behind the licence gate: PayPal's notifications through the IPN
    /// endpoint and its workflow (against the PayPal stand-in), the managers, the subscription
    /// pages' content and the controls that carry no licence attribute.
    /// </summary>
    public class SubscriptionsTests
    {
        #region helpers

        private const string BusinessEmail = "payments@localhost";

        private static void InSite(string siteName)
        {
            HttpContext.Current.Items[SiteHelper.ContextSiteName] = siteName;
        }

        private static Site newSite(string siteName, int ageInDays = 0)
        {
            var site = new Site { SiteName = siteName, Created = DateTime.Now.AddDays(-ageInDays) };
            SiteManager.Instance.Save(site);
            return site;
        }

        private static PaymentSchema newSchema(Guid id, decimal price, short period, PaymentPeriodUnit unit, Currency currency = Currency.USD)
        {
            var paymentSchema = new PaymentSchema { PaymentSchemaID = id, PricePerPeriod = price, Period = period, PeriodUnit = unit, Currency = currency, IsRecurring = true };
            PaymentSchemaManager.Instance.Save(paymentSchema);
            return paymentSchema;
        }

        private static SubscriptionLevel newLevel(string id, params PaymentSchema[] paymentSchemas)
        {
            var level = new SubscriptionLevel { SubscriptionLevelID = id, Name = id + " level" };
            foreach (PaymentSchema paymentSchema in paymentSchemas)
                level.PaymentSchemaList.Add(paymentSchema);
            SubscriptionLevelManager.Instance.Save(level);
            return level;
        }

        private static void subscribe(Site site, SubscriptionLevel level, DateTime? ends)
        {
            site.SubscriptionLevelObject = level;
            site.SubscriptionEnds = ends;
            SiteManager.Instance.Save(site);
        }

        /// <summary>
        /// The HTML of the control run on a page of its own; bind runs at the page's Load.
        /// </summary>
        private static string render(string path, Action<Control> bind)
        {
            var page = new Page { AppRelativeVirtualPath = "~/Default.aspx" };
            var form = new zalnoRo.WebControls.CustomForm { ID = "form1", DoNotRenderFormTag = true };
            page.Controls.Add(form);
            Control control = page.LoadControl(path);
            form.Controls.Add(control);
            page.Load += (sender, e) => bind(control);
            var writer = new StringWriter();
            HttpContext.Current.Server.Execute(page, writer, false);
            return writer.ToString();
        }

        private static T find<T>(Control root, string id) where T : Control
        {
            return (T)ControlsHelper.FindControlRecursive(root, id);
        }

        private static PayPalStandIn startPayPal()
        {
            string config = File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "Web.config"));
            return new PayPalStandIn(Regex.Match(config, "key=\"MediaLibrarian.PayPal.SandboxUrl\" value=\"([^\"]+)\"").Groups[1].Value);
        }

        private static string notification(string type, string siteName, Guid paymentSchemaID, string levelID, string transactionID, string status,
            string receiver = BusinessEmail, string pendingReason = null)
        {
            var fields = new List<string>
            {
                "txn_type=" + type, "receiver_email=" + HttpUtility.UrlEncode(receiver), "custom=" + HttpUtility.UrlEncode(siteName + "$" + paymentSchemaID),
                "item_number=" + levelID, "payer_id=PAYER" + siteName.ToUpperInvariant(), "payer_email=" + HttpUtility.UrlEncode("payer@example.com"),
                "first_name=Ann", "last_name=Lee", "address_status=confirmed", "address_country=Canada", "subscr_id=S-" + siteName,
                "mc_gross=9.99", "mc_fee=0.59", "mc_currency=EUR", "payment_type=echeck", "payment_date=" + HttpUtility.UrlEncode("10:00:00 Jan 15, 2030 PST")
            };
            if (transactionID != null)
                fields.Add("txn_id=" + transactionID);
            if (status != null)
                fields.Add("payment_status=" + status);
            if (pendingReason != null)
                fields.Add("pending_reason=" + pendingReason);
            return String.Join("&", fields);
        }

        private static HostResponse notify(string body)
        {
            var request = new HostRequest { Method = "POST", Path = "/PayPalIPN.ashx", Body = Encoding.ASCII.GetBytes(body) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "application/x-www-form-urlencoded"));
            return WebHost.SetUp.Process(request);
        }

        private static readonly Guid PaidSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a01");
        private static readonly Guid UnverifiedSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a02");
        private static readonly Guid PendingSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a03");
        private static readonly Guid CancelSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a04");
        private static readonly Guid RefusedSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a05");
        private static readonly Guid UnderpaidSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a06");
        private static readonly Guid UnreachableSchemaID = new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a07");

        #endregion

        #region payment notifications (IPN)

        [Fact]
        public void IPN_VerifiedCompletedPayment_SubscribesTheSite()
        {
            WebHost.SetUp.Run(() => { newLevel("IpnPaid", newSchema(PaidSchemaID, 9.99m, 1, PaymentPeriodUnit.M, Currency.EUR)); newSite("ipnpaid"); });
            string body = notification("subscr_payment", "ipnpaid", PaidSchemaID, "IpnPaid", "TXNPAID", "Completed");
            using (PayPalStandIn payPal = startPayPal())
            {
                payPal.VerifyNotification(body);
                Assert.Equal(200, notify(body).Status);
                Assert.Equal(new[] { body }, payPal.Handshakes);
            }
            WebHost.SetUp.Run(IPN_VerifiedCompletedPayment_SubscribesTheSiteInWeb);
        }

        private static void IPN_VerifiedCompletedPayment_SubscribesTheSiteInWeb()
        {
            DateTime paid = new DateTimeOffset(2030, 1, 15, 10, 0, 0, TimeSpan.FromHours(-8)).LocalDateTime;
            Site site = SiteManager.Instance.Retrieve("ipnpaid");
            Assert.Equal("IpnPaid", site.SubscriptionLevelID);
            Assert.Equal(paid.AddMonths(1), site.SubscriptionEnds);
            SubscriptionTransaction transaction = SubscriptionTransactionManager.Instance.Retrieve("TXNPAID");
            Assert.Equal(SubscriptionTransactionType.subscr_payment, transaction.TransactionType);
            Assert.Equal(PaymentStatus.Completed, transaction.PaymentStatus);
            Assert.Equal(paid, transaction.PaymentDate);
            Assert.Equal(9.99m, transaction.PaymentGross);
            Assert.Equal(9.99m, transaction.Amount);
            Assert.Equal(Currency.EUR, transaction.Currency);
            Assert.Equal("ipnpaid", transaction.SiteName);
            Customer customer = CustomerManager.Instance.Retrieve("PAYERIPNPAID");
            Assert.Equal("Ann Lee payer@example.com Canada", customer.FirstName + " " + customer.LastName + " " + customer.Email + " " + customer.Country);
            Assert.True(customer.AddressConfirmed);
            Assert.Equal(new[] { "ipnpaid" }, customer.SiteList.Select(s => s.SiteName));
        }

        [Fact]
        public void IPN_CompletedPaymentBelowThePrice_DoesNotSubscribeTheSite()
        {
            WebHost.SetUp.Run(() => { newLevel("IpnUnderpaid", newSchema(UnderpaidSchemaID, 99.99m, 1, PaymentPeriodUnit.M, Currency.EUR)); newSite("ipnunderpaid"); });
            string body = notification("subscr_payment", "ipnunderpaid", UnderpaidSchemaID, "IpnUnderpaid", "TXNUNDERPAID", "Completed");
            using (PayPalStandIn payPal = startPayPal())
            {
                payPal.VerifyNotification(body);
                Assert.Equal(200, notify(body).Status);
            }
            WebHost.SetUp.Run(() =>
            {
                Assert.Null(SiteManager.Instance.Retrieve("ipnunderpaid").SubscriptionLevelID);
                Assert.Equal(9.99m, SubscriptionTransactionManager.Instance.Retrieve("TXNUNDERPAID").PaymentGross);
            });
            Assert.NotNull(Mails.Find(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"), "Site: ipnunderpaid"));
        }

        [Fact]
        public void IPN_PayPalUnreachable_FailsTheRequestSoPayPalSendsItAgain()
        {
            WebHost.SetUp.Run(() => { newLevel("IpnUnreachable", newSchema(UnreachableSchemaID, 9.99m, 1, PaymentPeriodUnit.M, Currency.EUR)); newSite("ipnunreachable"); });
            Assert.Equal(500, notify(notification("subscr_payment", "ipnunreachable", UnreachableSchemaID, "IpnUnreachable", "TXNUNREACHABLE", "Completed")).Status);
            WebHost.SetUp.Run(() => Assert.Null(SubscriptionTransactionManager.Instance.Retrieve("TXNUNREACHABLE")));
        }

        [Fact]
        public void IPN_NotVerifiedByPayPal_ChangesNothing()
        {
            WebHost.SetUp.Run(() => { newLevel("IpnUnverified", newSchema(UnverifiedSchemaID, 9.99m, 1, PaymentPeriodUnit.M)); newSite("ipnunverified"); });
            string body = notification("subscr_payment", "ipnunverified", UnverifiedSchemaID, "IpnUnverified", "TXNUNVERIFIED", "Completed");
            using (PayPalStandIn payPal = startPayPal())
            {
                Assert.Equal(200, notify(body).Status);
                Assert.Equal(new[] { body }, payPal.Handshakes);
            }
            WebHost.SetUp.Run(() =>
            {
                Assert.Null(SiteManager.Instance.Retrieve("ipnunverified").SubscriptionLevelID);
                Assert.Null(SubscriptionTransactionManager.Instance.Retrieve("TXNUNVERIFIED"));
                Assert.Null(CustomerManager.Instance.Retrieve("PAYERIPNUNVERIFIED"));
            });
        }

        [Fact]
        public void IPN_PendingPayment_TakesTheLevelAndMailsTheBusiness()
        {
            WebHost.SetUp.Run(() => subscribe(newSite("ipnpending"), newLevel("IpnPending", newSchema(PendingSchemaID, 9.99m, 1, PaymentPeriodUnit.M)), DateTime.Today.AddDays(3)));
            string body = notification("subscr_payment", "ipnpending", PendingSchemaID, "IpnPending", "TXNPENDING", "Pending", pendingReason: "echeck");
            using (PayPalStandIn payPal = startPayPal())
            {
                payPal.VerifyNotification(body);
                Assert.Equal(200, notify(body).Status);
            }
            WebHost.SetUp.Run(() =>
            {
                Site site = SiteManager.Instance.Retrieve("ipnpending");
                Assert.Null(site.SubscriptionLevelID);
                Assert.Null(site.SubscriptionEnds);
                Assert.Equal(PaymentPendingReason.Echeck, SubscriptionTransactionManager.Instance.Retrieve("TXNPENDING").PaymentPendingReason);
            });
            string mail = Mails.Find(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "Mail"), "Site: ipnpending");
            Assert.NotNull(mail);
            Assert.Contains("To: " + BusinessEmail, mail);
            Assert.Contains("Transaction: TXNPENDING", mail);
            Assert.Contains("Amount: 9.99 EUR", mail);
            Assert.Contains("Pending reason: Echeck", mail);
            Assert.Contains("http://127.0.0.1:8080/Root/Admin/Sites.aspx", mail);
        }

        [Fact]
        public void IPN_Cancellation_TakesTheLevelAndRecordsTheEnd()
        {
            WebHost.SetUp.Run(() => subscribe(newSite("ipncancel"), newLevel("IpnCancel", newSchema(CancelSchemaID, 9.99m, 1, PaymentPeriodUnit.M)), null));
            string body = notification("subscr_cancel", "ipncancel", CancelSchemaID, "IpnCancel", null, null);
            using (PayPalStandIn payPal = startPayPal())
            {
                payPal.VerifyNotification(body);
                Assert.Equal(200, notify(body).Status);
            }
            WebHost.SetUp.Run(() =>
            {
                Assert.Null(SiteManager.Instance.Retrieve("ipncancel").SubscriptionLevelID);
                SubscriptionTransaction end = SubscriptionTransactionManager.Instance.RetrieveQuery("SiteName = 'ipncancel'").Single();
                Assert.StartsWith("END", end.SubscriptionTransactionID);
                Assert.Equal(SubscriptionTransactionType.subscr_cancel, end.TransactionType);
                Assert.Equal("IpnCancel", end.SubscriptionLevelID);
            });
        }

        [Fact]
        public void IPN_RefusedNotifications_AreLoggedAndChangeNothing()
        {
            WebHost.SetUp.Run(() => { newLevel("IpnRefused", newSchema(RefusedSchemaID, 9.99m, 1, PaymentPeriodUnit.M)); newSite("ipnrefused"); });
            string otherReceiver = notification("subscr_payment", "ipnrefused", RefusedSchemaID, "IpnRefused", "TXNREFUSED1", "Completed", receiver: "someone@example.com");
            string noTransactionID = notification("subscr_payment", "ipnrefused", RefusedSchemaID, "IpnRefused", null, "Completed");
            string unknownSite = notification("subscr_payment", "nosuchsite", RefusedSchemaID, "IpnRefused", "TXNREFUSED3", "Completed");
            using (PayPalStandIn payPal = startPayPal())
            {
                foreach (string body in new[] { otherReceiver, noTransactionID, unknownSite })
                {
                    payPal.VerifyNotification(body);
                    Assert.Equal(200, notify(body).Status);
                }
            }
            Assert.Equal(405, WebHost.SetUp.Get("/PayPalIPN.ashx").Status);
            WebHost.SetUp.Run(() =>
            {
                Assert.Null(SiteManager.Instance.Retrieve("ipnrefused").SubscriptionLevelID);
                Assert.Empty(SubscriptionTransactionManager.Instance.RetrieveQuery("SiteName = 'ipnrefused' OR SiteName = 'nosuchsite'"));
                foreach (string reason in new[] { "Receiver email does not match primary business email.", "Invalid form data. Missing transaction id.", "Site 'nosuchsite' does not exist." })
                    Assert.Single(EventLogManager.Instance.RetrieveQuery(String.Format("Event = 'Workflow Terminated' AND Description = '{0}'", reason.Replace("'", "''"))));
            });
        }

        [Fact]
        public void IPNWorkflow_WithoutInput_IsEndedByItsRuleSet()
        {
            WebHost.SetUp.Run(IPNWorkflow_WithoutInput_IsEndedByItsRuleSetInWeb);
        }

        private static void IPNWorkflow_WithoutInput_IsEndedByItsRuleSetInWeb()
        {
            IPNWorkFlowRules.Register();
            var runtime = (WorkflowRuntime)HttpContext.Current.Application["GlobalSynchronousWorkflowRuntime"];
            Assert.Throws<InvalidOperationException>(() => WorkflowHelper.Instance.ExecuteWorkflow<IPNWorkFlow, IPNWorkflowInput, IPNWorkflowOutput>(runtime, null));
            Assert.NotEmpty(EventLogManager.Instance.RetrieveQuery("Event = 'Workflow Terminated' AND Description = 'Valid HttpContext is required'"));
        }

        #endregion

        #region managers and rules

        [Fact]
        public void SubscriptionLevels_KeepTheirPaymentSchemas_AndOneFreeLevel()
        {
            WebHost.SetUp.Run(SubscriptionLevels_KeepTheirPaymentSchemas_AndOneFreeLevelInWeb);
        }

        private static void SubscriptionLevels_KeepTheirPaymentSchemas_AndOneFreeLevelInWeb()
        {
            PaymentSchema monthly = newSchema(Guid.NewGuid(), 20m, 1, PaymentPeriodUnit.M);
            PaymentSchema yearly = newSchema(Guid.NewGuid(), 200m, 1, PaymentPeriodUnit.Y);
            newLevel("LevelsSchemas", yearly, monthly);
            SubscriptionLevel level = SubscriptionLevelManager.Instance.Retrieve("LevelsSchemas");
            Assert.Equal(new[] { yearly.PaymentSchemaID, monthly.PaymentSchemaID }, level.PaymentSchemaList.Select(p => p.PaymentSchemaID));
            level.PaymentSchemaList.Clear();
            level.PaymentSchemaList.Add(monthly);
            SubscriptionLevelManager.Instance.Save(level);
            Assert.Equal(new[] { monthly.PaymentSchemaID }, SubscriptionLevelManager.Instance.Retrieve("LevelsSchemas").PaymentSchemaList.Select(p => p.PaymentSchemaID));

            Assert.Equal("Goldplan2", SubscriptionLevelManager.Instance.GenerateSubscriptionLevelID("Gold plan 2 (€)"));
            Assert.Throws<ArgumentException>(() => SubscriptionLevelManager.Instance.GenerateSubscriptionLevelID("€ !"));

            SubscriptionLevelManager.Instance.MarkAsFree(newLevel("LevelsFreeA"));
            SubscriptionLevelManager.Instance.MarkAsFree(newLevel("LevelsFreeB"));
            Assert.Equal(new[] { "LevelsFreeB" }, SubscriptionLevelManager.Instance.RetrieveQuery("IsFree = 1").Select(l => l.SubscriptionLevelID));

            SubscriptionLevel retired = newLevel("LevelsRetired");
            retired.IsRetired = true;
            SubscriptionLevelManager.Instance.Save(retired);
            SubscriptionLevel first = newLevel("LevelsFirst");
            first.WebOrder = -1;
            SubscriptionLevelManager.Instance.Save(first);
            var offered = SubscriptionLevelManager.Instance.RetrieveLevelsOffered();
            Assert.Equal("LevelsFirst", offered.First().SubscriptionLevelID);
            Assert.DoesNotContain(offered, l => l.SubscriptionLevelID == "LevelsRetired");
        }

        [Fact]
        public void PaymentSchemas_ShowPriceAndPeriod_AndTheCheapestADay()
        {
            WebHost.SetUp.Run(PaymentSchemas_ShowPriceAndPeriod_AndTheCheapestADayInWeb);
        }

        private static void PaymentSchemas_ShowPriceAndPeriod_AndTheCheapestADayInWeb()
        {
            Assert.Equal("9.50 EUR / 3 Month", PaymentSchemaManager.Instance.GetPriceAndPeriodString(new PaymentSchema { PricePerPeriod = 9.5m, Currency = Currency.EUR, Period = 3, PeriodUnit = PaymentPeriodUnit.M }));
            // a price a year is compared by its cost a day with the others
            PaymentSchema yearly = newSchema(Guid.NewGuid(), 0.10m, 1, PaymentPeriodUnit.Y);
            PaymentSchema daily = newSchema(Guid.NewGuid(), 0.01m, 1, PaymentPeriodUnit.D);
            try
            {
                Assert.Equal("0.10 USD / 1 Year", PaymentSchemaManager.Instance.GetLeastExpensivePriceAndPeriodString());
            }
            finally
            {
                PaymentSchemaManager.Instance.Delete(yearly);
                PaymentSchemaManager.Instance.Delete(daily);
            }
        }

        [Fact]
        public void Transactions_RenewAfterTheirPeriod_AndCopyOnlyKnownValues()
        {
            var paid = new DateTime(2030, 1, 31);
            Func<short?, PaymentPeriodUnit, DateTime> renewal = (period, unit) => new SubscriptionTransaction("renewal", false) { PaymentDate = paid, Period = period, PeriodUnit = unit }.GetRenewalDate();
            Assert.Equal(paid.AddDays(2), renewal(2, PaymentPeriodUnit.D));
            Assert.Equal(paid.AddDays(14), renewal(2, PaymentPeriodUnit.W));
            Assert.Equal(new DateTime(2030, 2, 28), renewal(null, PaymentPeriodUnit.M));
            Assert.Equal(paid.AddYears(1), renewal(1, PaymentPeriodUnit.Y));

            var stored = new SubscriptionTransaction("copy", false) { PaymentStatus = PaymentStatus.Pending, PaymentGross = 5m, PayPalSubscriptionID = "S-1", Period = 1 };
            stored.CopyNonEmptyDataFrom(new SubscriptionTransaction("copy", false) { PaymentStatus = PaymentStatus.Completed, TransactionType = SubscriptionTransactionType.subscr_payment });
            Assert.Equal(PaymentStatus.Completed, stored.PaymentStatus);
            Assert.Equal(SubscriptionTransactionType.subscr_payment, stored.TransactionType);
            Assert.Equal(5m, stored.PaymentGross);
            Assert.Equal("S-1", stored.PayPalSubscriptionID);
            Assert.Equal((short)1, stored.Period);
        }

        [Fact]
        public void Sites_CountTrialDays_AndKnowSubscriptionsThatNeverEndOrCanBeUpgraded()
        {
            WebHost.SetUp.Run(Sites_CountTrialDays_AndKnowSubscriptionsThatNeverEndOrCanBeUpgradedInWeb);
        }

        private static void Sites_CountTrialDays_AndKnowSubscriptionsThatNeverEndOrCanBeUpgradedInWeb()
        {
            Assert.Equal(30, new Site { Created = DateTime.Now }.NumberOfDaysRemainingForSubscriptionTrail());
            Assert.Equal(0, new Site { Created = DateTime.Now.AddDays(-31) }.NumberOfDaysRemainingForSubscriptionTrail());

            SubscriptionLevel silver = newLevel("SitesSilver", newSchema(Guid.NewGuid(), 20m, 1, PaymentPeriodUnit.M));
            newLevel("SitesGold", newSchema(Guid.NewGuid(), 30m, 1, PaymentPeriodUnit.M));
            Site site = newSite("sitessilver", 100);
            Assert.False(site.IsEligibleForExistingSubscriptionUpgrade());
            subscribe(site, silver, null);
            Assert.True(site.HasValidSubscriptionThatNeverEnds());
            Assert.True(site.IsEligibleForExistingSubscriptionUpgrade());
            subscribe(site, silver, DateTime.Today.AddDays(10));
            Assert.False(site.HasValidSubscriptionThatNeverEnds());
            site.SubscriptionNoLimits = true;
            Assert.True(site.HasValidSubscriptionThatNeverEnds());
            Assert.False(site.IsEligibleForExistingSubscriptionUpgrade());
        }

        [Fact]
        public void SiteChecksOfBasePage_TrialExpiryRetiredLevelAndTheFreeDefault()
        {
            WebHost.SetUp.Run(SiteChecksOfBasePage_TrialExpiryRetiredLevelAndTheFreeDefaultInWeb);
        }

        private static void SiteChecksOfBasePage_TrialExpiryRetiredLevelAndTheFreeDefaultInWeb()
        {
            Assert.True(new Site { Created = DateTime.Now.AddDays(-30) }.IsOnSubscriptionTrailPeriod());
            Assert.False(new Site { Created = DateTime.Now.AddDays(-31) }.IsOnSubscriptionTrailPeriod());

            Site site = newSite("checkssite", 100);
            SubscriptionLevel free = newLevel("ChecksFree");
            free.IsDefault = true;
            SubscriptionLevelManager.Instance.MarkAsFree(free);
            SiteManager.Instance.AssignFreeSubscriptionLevelWhenPossible(site);
            Assert.Equal("ChecksFree", SiteManager.Instance.Retrieve("checkssite").SubscriptionLevelID);
            Assert.True(site.HasValidSubscription());

            subscribe(site, newLevel("ChecksPaid"), DateTime.Today.AddDays(-1));
            Assert.False(site.HasValidSubscription());
            SiteManager.Instance.AssignFreeSubscriptionLevelWhenPossible(site);
            Assert.Equal("ChecksPaid", site.SubscriptionLevelID);
            SubscriptionLevel retired = newLevel("ChecksRetired");
            retired.IsRetired = true;
            SubscriptionLevelManager.Instance.Save(retired);
            subscribe(site, retired, null);
            Assert.False(site.HasValidSubscription());
        }

        #endregion

        #region pages and controls

        [Fact]
        public void SubscriptionPages_AnswerWithTheLicenceRefusal()
        {
            // site pages are refused by BasePage, the root admin pages with a grid by its licensed edit control
            foreach (string page in new[] { "/subscribe.aspx", "/SubscriptionExpired.aspx", "/SubscribeReturn.aspx",
                "/Root/Admin/Subscriptions/PaymentOptions.aspx", "/Root/Admin/Subscriptions/SubscriptionLevels.aspx" })
            {
                HostResponse response = WebHost.SetUp.Get(page);
                Assert.Equal(500, response.Status);
                Assert.Contains("LicenseException", response.Text);
            }
            foreach (string page in new[] { "BasicSettings", "Transactions", "Default" })
            {
                HostResponse response = WebHost.SetUp.Get("/Root/Admin/Subscriptions/" + page + ".aspx");
                Assert.Equal(302, response.Status);
                Assert.EndsWith("/Root/License/LicenseExpired.aspx", response.Header("Location"));
            }
        }

        [Fact]
        public void SubscribeContent_OffersTheLevelsWithTheirPayPalForms()
        {
            WebHost.SetUp.Run(SubscribeContent_OffersTheLevelsWithTheirPayPalFormsInWeb);
        }

        private static void SubscribeContent_OffersTheLevelsWithTheirPayPalFormsInWeb()
        {
            PaymentSchema monthly = newSchema(Guid.NewGuid(), 12m, 1, PaymentPeriodUnit.M);
            SubscriptionLevel gold = newLevel("SubscribeGold", monthly);
            newLevel("SubscribeSilver", newSchema(Guid.NewGuid(), 11m, 1, PaymentPeriodUnit.M));
            Site site = newSite("subscriber");
            InSite("subscriber");

            string content = SubscriptionsRuntimeManager.Instance.GetSubscribePageContent();
            Assert.Contains("<th>SubscribeGold level</th>", content);
            Assert.Contains("12.00 USD / 1 Month", content);
            string form = Regex.Match(content, "<form action=\"http://127.0.0.1:8095/cgi-bin/webscr\" method=\"post\">((?!</form>).)*value=\"SubscribeGold\"((?!</form>).)*</form>").Value;
            foreach (string field in new[] { "cmd\" value=\"_xclick-subscriptions", "business\" value=\"payments@localhost", "item_name\" value=\"MediaLibrarian - SubscribeGold level",
                "a3\" value=\"12.00", "p3\" value=\"1", "t3\" value=\"M", "currency_code\" value=\"USD", "custom\" value=\"subscriber$" + monthly.PaymentSchemaID,
                "return\" value=\"http://127.0.0.1:8080/subscriber/SubscribeReturn.aspx" })
                Assert.Contains("name=\"" + field + "\"", form);

            subscribe(site, gold, null);
            string update = SubscriptionsRuntimeManager.Instance.GetUpdatePageContent(site);
            Assert.Contains("<strong>SubscribeGold level</strong>", update);
            Assert.Contains("value=\"SubscribeSilver\"", update);
            Assert.DoesNotContain("value=\"SubscribeGold\"", update);
        }

        [Fact]
        public void ReturnAndSetupContent_LeadHomeAndToTheNotificationURL()
        {
            WebHost.SetUp.Run(() =>
            {
                InSite("returned");
                Assert.Contains("<a href=\"/returned/\">", SubscriptionsRuntimeManager.Instance.GetSubscribeReturnPageContent());
                string setup = SubscriptionsRuntimeManager.Instance.GetSetupPayPalIPNPageContent("shop&co@example.com");
                Assert.Contains("<strong>http://127.0.0.1:8080/PayPalIPN.ashx</strong>", setup);
                Assert.Contains("shop&amp;co@example.com", setup);
            });
        }

        [Fact]
        public void CurrentSubscriptionInfo_ShowsTheLevelItsEndAndPaymentHistory()
        {
            WebHost.SetUp.Run(CurrentSubscriptionInfo_ShowsTheLevelItsEndAndPaymentHistoryInWeb);
        }

        private static void CurrentSubscriptionInfo_ShowsTheLevelItsEndAndPaymentHistoryInWeb()
        {
            DateTime ends = DateTime.Today.AddDays(20);
            Site paying = newSite("infopaying");
            subscribe(paying, newLevel("InfoPaid", newSchema(Guid.NewGuid(), 15m, 1, PaymentPeriodUnit.M)), ends);
            SubscriptionTransactionManager.Instance.Save(new SubscriptionTransaction("INFO1", false) { SiteName = "infopaying", PaymentDate = DateTime.Today });
            Site unsubscribed = newSite("infonone");

            InSite("infopaying");
            string html = render("~/Controls/Subscriptions/currentSubscriptionInfo.ascx", c => { ((Controls_Subscriptions_currentSubscriptionInfo)c).DataSource = paying; c.DataBind(); });
            Assert.Contains("InfoPaid level", html);
            Assert.Contains(ends.ToShortDateString(), html);
            Assert.Contains("href=\"http://127.0.0.1:8095/cgi-bin/webscr?cmd=_subscr-find&amp;alias=payments%40localhost\"", html);
            Assert.Contains("Payment history", html);
            Assert.Contains("INFO1", html);
            Assert.DoesNotContain("(Free)", html);

            InSite("infonone");
            html = render("~/Controls/Subscriptions/currentSubscriptionInfo.ascx", c => { ((Controls_Subscriptions_currentSubscriptionInfo)c).DataSource = unsubscribed; c.DataBind(); });
            Assert.Contains("Not subscribed", html);
            Assert.Contains("infonone/subscribe.aspx\"", html);
            Assert.DoesNotContain("Payment history", html);
            Assert.DoesNotContain("_subscr-find", html);

            html = render("~/Controls/Subscriptions/currentSubscriptionInfoBasic.ascx", c => { ((Controls_Subscriptions_currentSubscriptionInfoBasic)c).DataSource = paying; c.DataBind(); });
            Assert.Contains("InfoPaid level", html);
            Assert.Contains(ends.ToShortDateString(), html);
        }

        [Fact]
        public void SubscriptionExpiresBanner_ShowsTheTrialDaysLeftAndTheLowestFee()
        {
            WebHost.SetUp.Run(() =>
            {
                newLevel("BannerLevel", newSchema(Guid.NewGuid(), 25m, 1, PaymentPeriodUnit.M));
                newSite("bannersite", 10);
                InSite("bannersite");
                string html = render(URLs.Controls.SubscriptionExpiresBannerControlURL, c => { });
                Assert.Contains("Your trial period ends in 20 days.", html);
                Assert.Contains(PaymentSchemaManager.Instance.GetLeastExpensivePriceAndPeriodString(), html);
                Assert.Contains("bannersite/subscribe.aspx\"", html);
            });
        }

        [Fact]
        public void TransactionLists_ShowTheSitesOwnOrAll()
        {
            WebHost.SetUp.Run(() =>
            {
                SubscriptionTransactionManager.Instance.Save(new SubscriptionTransaction("LISTOWN", false) { SiteName = "listowner" });
                SubscriptionTransactionManager.Instance.Save(new SubscriptionTransaction("LISTOTHER", false) { SiteName = "listother" });
                InSite("listowner");
                string own = render("~/Controls/Subscriptions/listTransactions.ascx", c => { });
                Assert.Contains("LISTOWN", own);
                Assert.DoesNotContain("LISTOTHER", own);
                string all = render("~/Root/Admin/Controls/listTransactions.ascx", c => { });
                Assert.Contains("LISTOWN", all);
                Assert.Contains("LISTOTHER", all);
            });
        }

        [Fact]
        public void PayPalButton_BuildsAButton_OrConvertsPastedCode()
        {
            WebHost.SetUp.Run(PayPalButton_BuildsAButton_OrConvertsPastedCodeInWeb);
        }

        private static void PayPalButton_BuildsAButton_OrConvertsPastedCodeInWeb()
        {
            HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(String.Empty), new string[0]);
            var codes = new List<string>();
            string html = render("~/Controls/Payments/PayPalButton.ascx", c =>
            {
                var button = (Controls_Payments_PayPalButton)c;
                find<TextBox>(c, "txtItemName").Text = "Tea & cake";
                find<TextBox>(c, "txtPrice").Text = "12.5";
                find<UserControls.Controls_txtEmail>(c, "txtEmail").Text = "shop@example.com";
                codes.Add(button.GetPayPalCode());
                find<AjaxControlToolkit.TabContainer>(c, "TabContainer1").ActiveTabIndex = 1;
                find<TextBox>(c, "txtPayPalCode").Text = "<p>mine</p><form action=\"https://www.paypal.com/cgi-bin/webscr\" method=\"post\" onsubmit=\"steal()\">"
                    + "<input type=\"hidden\" name=\"cmd\" value=\"_s-xclick\"><input type='hidden' name=\"hosted_button_id\" value=\"AB&quot;C\" onfocus=\"steal()\">"
                    + "<script>steal()</script><input type=\"image\" src=\"https://www.paypalobjects.com/btn.gif\" name=\"submit\" alt=\"PayPal\" onclick=\"steal()\"></form>";
                codes.Add(button.GetPayPalCode());
                foreach (string notAButton in new[] { "not a button", "<form action=\"javascript:steal()\"><input type=\"hidden\" name=\"cmd\" value=\"x\"><input type=\"submit\"></form>" })
                {
                    find<TextBox>(c, "txtPayPalCode").Text = notAButton;
                    codes.Add(button.GetPayPalCode());
                }
            });
            Assert.StartsWith("<div class=\"wrap-paypalButton\"><a href=\"http://127.0.0.1:8095/cgi-bin/webscr?cmd=_xclick&business=shop%40example.com&item_name=Tea+%26+cake&amount=12.50&currency_code=USD", codes[0]);
            Assert.Contains("src=\"/resources/images/btn_buynow_LG.gif\"", codes[0]);
            // the pasted button keeps only its fields, rebuilt, and posts them to its form's action
            Assert.Equal("<div class=\"wrap-paypalButton\">" + Environment.NewLine + "<input type=\"image\" src=\"https://www.paypalobjects.com/btn.gif\" border=\"0\" name=\"submit\" alt=\"PayPal\" "
                + "onclick=\"PayPalSubmit(this,&#39;wrap-paypalButton&#39;,&#39;form1&#39;,&#39;https://www.paypal.com/cgi-bin/webscr&#39;)\"/>"
                + "<input type=\"hidden\" name=\"cmd\" value=\"_s-xclick\"/><input type=\"hidden\" name=\"hosted_button_id\" value=\"AB&quot;C\"/>" + Environment.NewLine + "</div>", codes[1]);
            Assert.Equal(new[] { String.Empty, String.Empty }, codes.Skip(2));
            Assert.Contains("This is not the code of a PayPal button.", html);
        }

        [Fact]
        public void HtmlEditors_AppendTheInsertedPayPalButton()
        {
            WebHost.SetUp.Run(() =>
            {
                HttpContext.Current.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(String.Empty), new string[0]);
                foreach (string editor in new[] { "~/Controls/txtHtml.ascx", "~/UserControls/txtHtmlContent.ascx" })
                {
                    string text = null;
                    render(editor, c =>
                    {
                        var button = (Controls_Payments_PayPalButton)c.FindControl("PayPalButton1");
                        find<TextBox>(button, "txtItemName").Text = "Book";
                        find<TextBox>(button, "txtPrice").Text = "3";
                        typeof(Controls_Payments_PayPalButton).GetMethod("btnInsert_OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { button, EventArgs.Empty });
                        text = (string)c.GetType().GetProperty("Text").GetValue(c, null);
                    });
                    Assert.StartsWith("<div class=\"wrap-paypalButton\">", text);
                    Assert.Contains("item_name=Book&amount=3.00", text);
                }
            });
        }

        [Fact]
        public void SmallControls_PickLevelsSchemasCurrenciesAndLinkToUnsubscribe()
        {
            WebHost.SetUp.Run(() =>
            {
                newLevel("PickerLevel", newSchema(new Guid("4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a09"), 40m, 1, PaymentPeriodUnit.M));
                Assert.Contains("<option value=\"PickerLevel\">PickerLevel level</option>", render("~/Root/Admin/Controls/ddSubscriptionLevel.ascx", c => c.DataBind()));
                Assert.Contains("value=\"4b7f0c1e-5a3d-4b1e-9a53-0d6c8f2f1a09\"", render("~/Root/Admin/Controls/mslPaymentSchema.ascx", c => c.DataBind()));
                Assert.Contains("<option selected=\"selected\" value=\"0\">USD</option>", render("~/Controls/ddCurrency.ascx", c => { }));
                Assert.Contains("<option value=\"2\">Month</option>", render("~/Root/Admin/Controls/ddPaymentPeriodUnit.ascx", c => { }));
                Assert.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol, render("~/Controls/litCurrency.ascx", c => { }));
                string unsubscribe = render("~/Controls/Subscriptions/btnUnsubscribe.ascx", c => { });
                Assert.Contains("href=\"http://127.0.0.1:8095/cgi-bin/webscr?cmd=_subscr-find&amp;alias=payments%40localhost&amp;lc=", unsubscribe);
                Assert.Contains("src=\"/resources/images/btn_unsubscribe_LG.gif\"", unsubscribe);
            });
        }

        #endregion
    }
}
