// Stands in for PayPal's payment site (https://www.paypal.com/cgi-bin/webscr and its sandbox), a
// billing service no test or run on this machine may reach or pay through. It listens on the
// loopback address that Web.config names as MediaLibrarian.PayPal.SandboxUrl/RegularUrl and
// answers the IPN handshake (a POST carrying cmd=_notify-validate): "VERIFIED" only for a
// notification its owner's own call (VerifyNotification) registered, once; "INVALID" for every
// other. It never reports a payment on its own. Any other request (a subscribe or buy-now
// button's form) gets a page saying that no payment is taken here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace PayPal
{
    /// <summary>
    /// A PayPal site on a loopback address that verifies only the notifications it is told to.
    /// </summary>
    public sealed class PayPalStandIn : IDisposable
    {
        public const string NotifyValidateCommand = "cmd=_notify-validate";

        private readonly object _syncLock = new object();
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _toVerify = new List<string>();
        private readonly List<string> _handshakes = new List<string>();

        /// <summary>
        /// Starts listening at the address of the given URL (e.g. http://127.0.0.1:8095/cgi-bin/webscr),
        /// which must be a loopback one.
        /// </summary>
        public PayPalStandIn(string url)
        {
            if (url == null) throw new ArgumentNullException("url", "url can't be null");
            Uri uri = new Uri(url);
            if (!uri.IsLoopback) throw new ArgumentException("the PayPal stand-in listens on loopback addresses only", "url");
            _listener.Prefixes.Add(String.Format("http://{0}:{1}/", uri.Host, uri.Port));
            _listener.Start();
            _listener.BeginGetContext(onRequest, null);
        }

        /// <summary>
        /// Makes the next handshake of exactly this notification (the form body PayPal posted)
        /// answer VERIFIED.
        /// </summary>
        public void VerifyNotification(string notification)
        {
            if (notification == null) throw new ArgumentNullException("notification", "notification can't be null");
            lock (_syncLock) _toVerify.Add(normalize(notification));
        }

        /// <summary>
        /// Gets the notifications whose handshake was asked for, in order (without the command).
        /// </summary>
        public IList<string> Handshakes
        {
            get { lock (_syncLock) return _handshakes.ToList(); }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        /// <summary>
        /// Answers a request and waits for the next; nothing thrown here may end the process.
        /// </summary>
        private void onRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(onRequest, null);
            }
            catch (Exception)
            {
                return; // the listener was closed
            }
            try
            {
                answer(context);
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        private void answer(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.ASCII))
                body = reader.ReadToEnd();
            string text;
            if (context.Request.HttpMethod == "POST" && body.Split('&').Contains(NotifyValidateCommand))
            {
                string notification = normalize(body);
                lock (_syncLock)
                {
                    _handshakes.Add(notification);
                    text = _toVerify.Remove(notification) ? "VERIFIED" : "INVALID";
                }
                context.Response.ContentType = "text/plain";
            }
            else
            {
                text = "<html><body><p>PayPal stand-in: no payment is taken here.</p></body></html>";
                context.Response.ContentType = "text/html";
            }
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The notification's fields in their order, without the validation command.
        /// </summary>
        private static string normalize(string notification)
        {
            return String.Join("&", notification.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Where(field => field != NotifyValidateCommand).ToArray());
        }
    }
}
