using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace MediaLibrarian.Tests.Host
{
    [Serializable]
    public class HostRequest
    {
        public string Method = "GET";
        public string Path = "/";
        public string Query = "";
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public byte[] Body = new byte[0];
    }

    [Serializable]
    public class HostResponse
    {
        public int Status = 200;
        public List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
        public byte[] Body = new byte[0];
        public string Text { get { return Encoding.UTF8.GetString(Body); } }
        public string Header(string name)
        {
            foreach (var h in Headers) if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)) return h.Value;
            return null;
        }
    }

    /// <summary>
    /// Runs inside the ASP.NET AppDomain made by ApplicationHost.CreateApplicationHost: serves
    /// requests through HttpRuntime, and runs test code with a request context of the web app.
    /// </summary>
    public class InProcessHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public HostResponse Process(HostRequest req)
        {
            var wr = new WorkerRequest(req, HttpRuntime.AppDomainAppPath);
            HttpRuntime.ProcessRequest(wr);
            wr.Done.WaitOne(TimeSpan.FromMinutes(2));
            return wr.Finish();
        }

        /// <summary>
        /// Runs the code with HttpContext.Current set to a request for the path; returns the
        /// failure's text, or null when it passed (exceptions don't cross the domain boundary).
        /// </summary>
        public string Run(Action code, string path)
        {
            var writer = new StringWriter();
            var culture = Thread.CurrentThread.CurrentCulture;
            HttpContext.Current = NewContext(path, writer);
            try { code(); return null; }
            catch (Exception ex) { return ex.ToString(); }
            finally { HttpContext.Current = null; Thread.CurrentThread.CurrentCulture = culture; }
        }

        /// <summary>
        /// A request context of the web app for an app path with an optional query ("/a.aspx?q=1").
        /// </summary>
        public static HttpContext NewContext(string path, TextWriter output)
        {
            string[] parts = path.Split(new[] { '?' }, 2);
            return new HttpContext(new SimpleWorkerRequest(parts[0].TrimStart('/'), parts.Length > 1 ? parts[1] : "", output));
        }
    }

    class WorkerRequest : HttpWorkerRequest
    {
        readonly HostRequest req;
        readonly string appPhys;
        readonly string filePath, pathInfo;
        readonly HostResponse resp = new HostResponse();
        readonly MemoryStream body = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public WorkerRequest(HostRequest req, string appPhysicalPath)
        {
            this.req = req;
            appPhys = appPhysicalPath.EndsWith("/") ? appPhysicalPath : appPhysicalPath + "/";
            SplitPath(req.Path, out filePath, out pathInfo);
        }

        // "/a/b.aspx/extra" -> file "/a/b.aspx", path info "/extra"
        void SplitPath(string path, out string file, out string info)
        {
            file = path; info = "";
            string[] parts = path.Split('/');
            string acc = "";
            for (int i = 1; i < parts.Length; i++)
            {
                acc += "/" + parts[i];
                if (parts[i].Contains(".") && File.Exists(Path.Combine(appPhys, acc.TrimStart('/'))))
                {
                    file = acc;
                    info = string.Join("/", parts, i + 1, parts.Length - i - 1);
                    if (info.Length > 0) info = "/" + info;
                    return;
                }
            }
        }

        public HostResponse Finish() { resp.Body = body.ToArray(); return resp; }

        public override string GetUriPath() { return filePath + pathInfo; }
        public override string GetQueryString() { return req.Query ?? ""; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(req.Query ?? ""); }
        public override string GetRawUrl() { return string.IsNullOrEmpty(req.Query) ? req.Path : req.Path + "?" + req.Query; }
        public override string GetHttpVerbName() { return req.Method; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override int GetRemotePort() { return 50000; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return 80; }
        public override string GetServerName() { return "localhost"; }
        public override string GetProtocol() { return "http"; }
        public override string GetAppPath() { return "/"; }
        public override string GetAppPathTranslated() { return appPhys; }
        public override string GetFilePath() { return filePath; }
        public override string GetFilePathTranslated() { return Path.Combine(appPhys, filePath.TrimStart('/')); }
        public override string GetPathInfo() { return pathInfo; }
        public override string MapPath(string virtualPath)
        {
            string rel = virtualPath.StartsWith("~") ? virtualPath.Substring(1) : virtualPath;
            return Path.Combine(appPhys, rel.TrimStart('/'));
        }
        public override string GetServerVariable(string name) { return name == "HTTPS" ? "off" : ""; }
        public override string GetKnownRequestHeader(int index) { return FindHeader(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return FindHeader(name); }
        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            foreach (var h in req.Headers)
                if (GetKnownRequestHeaderIndex(h.Key) < 0) list.Add(new[] { h.Key, h.Value });
            return list.ToArray();
        }
        string FindHeader(string name)
        {
            foreach (var h in req.Headers) if (string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)) return h.Value;
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase) && req.Body.Length > 0) return req.Body.Length.ToString();
            if (string.Equals(name, "Host", StringComparison.OrdinalIgnoreCase)) return "localhost";
            return null;
        }
        public override byte[] GetPreloadedEntityBody() { return req.Body; }
        public override int GetPreloadedEntityBodyLength() { return req.Body.Length; }
        public override int GetTotalEntityBodyLength() { return req.Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription) { resp.Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { resp.Headers.Add(new KeyValuePair<string, string>(GetKnownResponseHeaderName(index), value)); }
        public override void SendUnknownResponseHeader(string name, string value) { resp.Headers.Add(new KeyValuePair<string, string>(name, value)); }
        public override void SendResponseFromMemory(byte[] data, int length) { body.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var fs = File.OpenRead(filename)) { fs.Seek(offset, SeekOrigin.Begin); CopyBytes(fs, length); }
        }
        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var fs = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read)) { fs.Seek(offset, SeekOrigin.Begin); CopyBytes(fs, length); }
        }
        void CopyBytes(Stream s, long length)
        {
            var buf = new byte[64 * 1024];
            int n;
            while (length > 0 && (n = s.Read(buf, 0, (int)Math.Min(buf.Length, length))) > 0) { body.Write(buf, 0, n); length -= n; }
        }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }
    }
}
