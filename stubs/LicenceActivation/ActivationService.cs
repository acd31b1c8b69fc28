// Stand-in for the licence activation web service (SOAP, namespace http://tempuri.org/) that
// Licensing.ActivationLicenseProvider.ActivationService calls; the real server is the licence
// vendor's and no registry serves it. It listens on a free loopback port and refuses every call
// with a SOAP fault: no activation is ever granted.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenceActivation
{
    public sealed class ActivationServiceStandIn : IDisposable
    {
        private const string Fault = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode><faultstring>The licence activation service refuses every activation.</faultstring><detail /></soap:Fault></soap:Body></soap:Envelope>";

        private readonly HttpListener _listener = new HttpListener();
        private readonly Thread _thread;

        /// <summary>
        /// The address to give the activation proxy.
        /// </summary>
        public string URL { get; private set; }

        public ActivationServiceStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            URL = "http://127.0.0.1:" + port + "/ActivationService.asmx";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _thread = new Thread(serve) { IsBackground = true };
            _thread.Start();
        }

        private void serve()
        {
            try
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context = _listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(Fault);
                    context.Response.StatusCode = 500;
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            _listener.Close();
            _thread.Join(5000);
        }
    }
}
