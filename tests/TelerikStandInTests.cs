using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MediaLibrarian.Tests.Host;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The upload pages rest on the Telerik stand-in's RadUpload (stubs/Telerik.Web.UI) handing on
    /// the files really posted through its own inputs, sorted by its size and extension rules.
    /// </summary>
    public class TelerikStandInTests
    {
        // Written into the hosted copy by the test: a RadUpload declared as the upload pages declare it.
        private const string UploadPage = @"<%@ Page Language=""C#"" %>
<%@ Register TagPrefix=""telerik"" Namespace=""Telerik.Web.UI"" Assembly=""Stubs"" %>
<script runat=""server"">
protected void btn_Click(object sender, EventArgs e)
{
    foreach (Telerik.Web.UI.UploadedFile file in upload.UploadedFiles)
    {
        file.SaveAs(MapPath(""~/App_Data/upload_"" + file.GetName()));
        Response.Write(""[valid "" + file.GetName() + "" "" + file.GetExtension() + "" "" + file.ContentLength + ""]"");
    }
    foreach (Telerik.Web.UI.UploadedFile file in upload.InvalidFiles) Response.Write(""[invalid "" + file.GetName() + ""]"");
}
</script>
<form id=""form1"" runat=""server""><telerik:RadUpload ID=""upload"" runat=""server"" InitialFileInputsCount=""4"" MaxFileSize=""100"" AllowedFileExtensions="".jpg, .png"" /><asp:Button ID=""btn"" runat=""server"" OnClick=""btn_Click"" /></form>";

        [Fact]
        public void RadUpload_HandsOnThePostedFilesOfItsInputsByItsRules()
        {
            File.WriteAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "TestPages", "TelerikUpload.aspx"), UploadPage);
            HostResponse form = WebHost.SetUp.Get("/TestPages/TelerikUpload.aspx");
            Assert.Equal(200, form.Status);
            Assert.Contains("enctype=\"multipart/form-data\"", form.Text);

            // The client path is cut off the name, the empty input is skipped, a wrong extension
            // and a file over MaxFileSize are invalid, and another control's file isn't the upload's.
            string boundary = "----" + Guid.NewGuid().ToString("N");
            StringBuilder body = new StringBuilder();
            foreach (string field in new[] { "__VIEWSTATE", "__VIEWSTATEGENERATOR", "__EVENTVALIDATION" })
            {
                Match value = Regex.Match(form.Text, "name=\"" + field + "\"[^>]*value=\"([^\"]*)\"");
                if (value.Success) appendPart(body, boundary, field, null, HttpUtility.HtmlDecode(value.Groups[1].Value));
            }
            appendPart(body, boundary, "btn", null, "Submit");
            appendPart(body, boundary, "upload$file0", "C:\\pics\\a.JPG", "abc");
            appendPart(body, boundary, "upload$file1", "", "");
            appendPart(body, boundary, "upload$file2", "notes.txt", "12345");
            appendPart(body, boundary, "upload$file3", "big.png", new string('x', 101));
            appendPart(body, boundary, "other", "x.png", "1");
            body.Append("--").Append(boundary).Append("--\r\n");
            HostRequest request = new HostRequest { Method = "POST", Path = "/TestPages/TelerikUpload.aspx", Body = Encoding.ASCII.GetBytes(body.ToString()) };
            request.Headers.Add(new KeyValuePair<string, string>("Content-Type", "multipart/form-data; boundary=" + boundary));

            HostResponse posted = WebHost.SetUp.Process(request);

            Assert.Equal(200, posted.Status);
            Assert.StartsWith("[valid a.JPG .JPG 3][invalid notes.txt][invalid big.png]", posted.Text.TrimStart());
            Assert.DoesNotContain("x.png", posted.Text);
            Assert.Equal("abc", File.ReadAllText(Path.Combine(WebHost.SetUp.PhysicalRoot, "App_Data", "upload_a.JPG")));
        }

        private static void appendPart(StringBuilder body, string boundary, string name, string fileName, string content)
        {
            body.Append("--").Append(boundary).Append("\r\nContent-Disposition: form-data; name=\"").Append(name).Append('"');
            if (fileName != null) body.Append("; filename=\"").Append(fileName).Append("\"\r\nContent-Type: application/octet-stream");
            body.Append("\r\n\r\n").Append(content).Append("\r\n");
        }
    }
}
