using System;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore.Mail
{
    /// <summary>
    /// A mail of the portal, from the configured sender unless From is set.
    /// </summary>
    public class MediaLibrarianMailMessage : MailMessage
    {
        public MediaLibrarianMailMessage()
        {
            From = new MailAddress(ConfigHelper.Smtp.From);
        }

        /// <summary>
        /// Adds recipients from a list separated by ',' or ';'.
        /// </summary>
        public void AddTOAddresses(string addresses)
        {
            addTo(To, addresses);
        }

        public void AddBCCAddresses(string addresses)
        {
            addTo(Bcc, addresses);
        }

        private static void addTo(MailAddressCollection collection, string addresses)
        {
            if (addresses == null) throw new ArgumentNullException("addresses", "addresses can't be null");
            foreach (string address in addresses.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                if (address.Trim().Length > 0)
                    collection.Add(address.Trim());
        }
    }

    /// <summary>
    /// Sends the portal's mails as set in system.net/mailSettings of Web.config (read here, since
    /// Mono's SmtpClient leaves the delivery method unset). A pickup directory given
    /// app-relative ("~/App_Data/Mail") is mapped and created.
    /// </summary>
    public class MediaLibrarianSmtpClient : SmtpClient
    {
        public MediaLibrarianSmtpClient()
        {
            SmtpSection settings = WebConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            if (settings == null || settings.DeliveryMethod != SmtpDeliveryMethod.SpecifiedPickupDirectory)
                return;
            DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
            if (PickupDirectoryLocation != null && PickupDirectoryLocation.StartsWith("~"))
                PickupDirectoryLocation = HostingEnvironment.MapPath(PickupDirectoryLocation);
            Directory.CreateDirectory(PickupDirectoryLocation);
        }

        /// <summary>
        /// Mails the last error of the request, with the request's URL, to the address.
        /// </summary>
        public void EmailLastErrorDetails(HttpContext context, string to)
        {
            if (context == null) throw new ArgumentNullException("context", "context can't be null");
            Exception error = context.Server.GetLastError();
            if (error == null || String.IsNullOrEmpty(to))
                return;

            MediaLibrarianMailMessage message = new MediaLibrarianMailMessage();
            message.AddTOAddresses(to);
            message.Subject = String.Format("Error in {0}: {1}", ConfigHelper.RootSite.Name, error.GetBaseException().Message);
            message.BodyEncoding = Encoding.UTF8;
            message.IsBodyHtml = false;
            message.Body = String.Format("URL: {0}{1}User: {2}{1}Time: {3:u}{1}{1}{4}", context.Request.RawUrl, Environment.NewLine,
                context.User != null ? context.User.Identity.Name : String.Empty, DateTime.Now, error);
            Send(message);
        }
    }
}
