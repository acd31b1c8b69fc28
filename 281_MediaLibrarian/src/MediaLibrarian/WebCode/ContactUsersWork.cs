/*
 * Sends one HTML email to each recipient address of each site in a list, and reports progress and
 * completion through two callbacks passed to the constructor. SendEmails walks the sites in order
 * and asks GetEmailsForSite for either the site's owners or its users. It hands each address to
 * SendSingleEmail, which fills the {site name} and {email} tokens through replaceVariables before
 * sending. All inputs are fixed at construction and exposed read-only, so one instance describes
 * one job, identified by WorkID.
 */
using System;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using MediaLibrarianCore;
using System.Web.Security;
using MediaLibrarian.WebCode.Resources;
using System.ComponentModel;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;

namespace MediaLibrarian.WebCode
{
    [LicenseProvider(typeof(ViewUserControlLicenseProvider))]
    public class ContactUsersWork
    {
        #region constants
        /// <summary>
        /// Result passed to the completion callback once every site is processed; failure reports
        /// carry the site name or null instead, with the exception set.
        /// </summary>
        public const string Results_Success = "Success";
        #endregion

        #region members
        private Guid _workID ;
        private IList<Site> _sites;
        private bool _siteOwners;
        private string _from ;
        private string _bcc;
        private string _subject;
        private string _body;
        private ProgressChangedEventHandler _progressChanged;
        private ProcessCompletedEventHandler<string> _workCompleted;
        #endregion

        #region constructors

        /// <summary>
        /// Only stores its arguments; nothing is sent until SendEmails runs. Either callback may be
        /// null, and then its notifications are skipped.
        /// </summary>
        public ContactUsersWork(IList<Site> sites, bool siteOwners, string from, string bcc, string subject, string body, ProgressChangedEventHandler progressChanged, ProcessCompletedEventHandler<string> workCompleted)
        {
            LicenseManager.Validate(typeof(ContactUsersWork));
            _sites = sites;
            _siteOwners = siteOwners;
            _from = from;
            _subject = subject;
            _body = body;
            _bcc = bcc;
            _progressChanged = progressChanged;
            _workCompleted = workCompleted;

            _workID = System.Guid.NewGuid();
        }
        #endregion

        #region properties etc.
        public IList<Site> Sites
        {
            get { return _sites; }
        }

        public bool SiteOwners
        {
            get { return _siteOwners; }
        }

        public string From
        {
            get { return _from; }
        }

        public string BCC
        {
            get { return _bcc; }
        }

        public string Subject
        {
            get { return _subject; }
        }

        public string Body
        {
            get { return _body; }
        }

        public Guid WorkID
        {
            get { return _workID; }
        }
        #endregion

        #region methods
        public void SendEmails()
        {
            // In demo mode this returns before anything else, so neither callback runs for this
            // call.
            if (Globals.IsDemo)
                return;

            // A null or empty site list ends the work at once, with a null result and a "No sites
            // selected" exception instead of success.
            if (Sites == null || Sites.Count == 0)
            {
                if (_workCompleted != null)
                {
                    ProcessCompletedEventArgs<string> args  =new ProcessCompletedEventArgs<string>(null, new Exception("No sites selected"), false);
                    _workCompleted(this, args);
                }
                return;
            }

            int i = 0;
            // Progress denominator; it is non-zero here because the empty case returned above.
            int s = Sites.Count;

            foreach (Site item in Sites)
            {
                // Retrieves the appropriate emails (user or owner) for this site
                List<string> emails = GetEmailsForSite(item, SiteOwners);
                foreach(string to in emails)
                {
                    SendSingleEmail(to, From, Subject, Body, item);
                    // The delay is read from configuration before each sleep and follows every
                    // message, including a site's last one; zero or less disables it. Thread.Sleep
                    // blocks the thread running SendEmails.
                    int delayInMilliseconds = ConfigHelper.Smtp.DelayBetweenMultipleEmailsInMilliseconds;
                    if(delayInMilliseconds > 0)
                        System.Threading.Thread.Sleep(delayInMilliseconds); // Delay between emails
                }
                i++;

                // Progress counts finished sites, not messages: with 3 sites, after the first one
                // 1/3*100 = 33.33 is truncated to 33 by the int cast, and after the last it is
                // exactly 100.
                float perc = (float)i / (float)s * 100f;
                if (_progressChanged != null)
                {
                    System.ComponentModel.ProgressChangedEventArgs args = new System.ComponentModel.ProgressChangedEventArgs((int)perc, item.SiteName);
                    _progressChanged(this, args);
                }

            }

            // Success is reported even after SendSingleEmail reported send errors, because those
            // are caught there and the loop goes on, so the completion callback can run several
            // times.
            if (_workCompleted != null)
            {
                ProcessCompletedEventArgs<string> args = new ProcessCompletedEventArgs<string>(ContactUsersWork.Results_Success, null, false);
                _workCompleted(this, args);
            }
        }

        /// <summary>
        /// Finds all emails for a site
        /// </summary>
        /// <param name="site">The site</param>
        /// <param name="siteOwners">Whether to use site owners instead of users</param>
        /// <returns></returns>
        protected List<string> GetEmailsForSite(Site site, bool siteOwners)
        {
            if (site == null)
                throw new ArgumentNullException("site");

            #region build email list
            // The cast requires the configured membership provider to be
            // MediaLibrarianMembershipProvider; for owners the role provider must also be
            // MediaLibrarianRoleProvider.
            MediaLibrarianMembershipProvider memberProvider = (MediaLibrarianMembershipProvider)Membership.Provider;
            List<string> emails = new List<string>();
            System.Collections.ObjectModel.Collection<User> users;
            if (siteOwners)
                users = memberProvider.GetAllOwners(site.SiteName, (MediaLibrarianRoleProvider)Roles.Provider);
            else
                users = memberProvider.GetAllUsers(site.SiteName);

            if (users == null || users.Count == 0)
                return emails;

            // List.Contains compares ordinally and case-sensitively, so addresses differing only
            // in letter case are both kept; a null Email is kept once and later skipped by
            // SendSingleEmail.
            foreach (User user in users)
                if(!emails.Contains(user.Email))
                    emails.Add(user.Email);
            #endregion

            return emails;
        }

        protected void SendSingleEmail(string to, string from, string subject, string body, Site siteObject)
        {
            if (Globals.IsDemo)
                return;

            #region validation
            // A missing recipient is skipped quietly, while a missing sender, subject, body or
            // site throws.
            if (string.IsNullOrEmpty(to))
                return;
            if (string.IsNullOrEmpty(from))
                throw new ArgumentNullException("from", "Cannot be null or empty");
            if (string.IsNullOrEmpty(subject))
                throw new ArgumentNullException("subject", "Cannot be null or empty");
            if (string.IsNullOrEmpty(body))
                throw new ArgumentNullException("body", "Cannot be null or empty");
            if (siteObject == null)
                throw new ArgumentNullException("siteObject", "siteObject cannot be null");
            #endregion

            #region compose mail
            MediaLibrarianMailMessage msg = new MediaLibrarianMailMessage();
            msg.From = new MailAddress(from);
            msg.AddTOAddresses(to);
            // When set, the BCC address goes on every message, so it receives one copy per
            // recipient.
            if (!string.IsNullOrEmpty(BCC)) msg.AddBCCAddresses(BCC);
            msg.Subject = replaceVariables(subject, siteObject, to);
            msg.Body = replaceVariables(body, siteObject, to);
            msg.BodyEncoding = System.Text.Encoding.UTF8;
            msg.IsBodyHtml = true;
            #endregion

            #region send mail
            MediaLibrarianSmtpClient client = new MediaLibrarianSmtpClient();
            // Send errors are not rethrown: they go to the completion callback with the site name
            // and the exception, and the caller moves on to the next address.
            try
            {
                client.Send(msg);
            }
            catch (Exception e)
            {
                if (_workCompleted != null)
                {
                    ProcessCompletedEventArgs<string> args = new ProcessCompletedEventArgs<string>(siteObject.SiteName, e, false);
                    _workCompleted(this, args);
                }
            }
            #endregion

        }

        private string replaceVariables(string text, Site site, string email)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            if (site == null) throw new ArgumentNullException("site", "Site cannot be null");

            // Matching ignores case: "Welcome to {Site Name}" for a site named Photos becomes
            // "Welcome to Photos".
            text = Regex.Replace(text, "\\{site name\\}", site.SiteName, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "\\{email\\}", email, RegexOptions.IgnoreCase);

            return text;
        }        
        #endregion
    }
}
