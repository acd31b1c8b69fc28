using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using MediaLibrarian.Tests.Host;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// Every page, control and master page under web/ compiles against its code-behind.
    /// </summary>
    public class MarkupTests
    {
        [Fact]
        public void EveryMarkupFile_CompilesAgainstItsCodeBehind()
        {
            WebHost.SetUp.Run(EveryMarkupFile_CompilesAgainstItsCodeBehindInWeb);
        }

        private static void EveryMarkupFile_CompilesAgainstItsCodeBehindInWeb()
        {
            string root = HttpRuntime.AppDomainAppPath;
            var failures = new List<string>();
            int compiled = 0;
            foreach (string file in Directory.GetFiles(root, "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".aspx") || f.EndsWith(".ascx") || f.EndsWith(".master"))
                .Where(f => !f.Substring(root.Length).StartsWith("TestPages")))
            {
                string virtualPath = "~/" + file.Substring(root.Length).TrimStart('/').Replace('\\', '/');
                try
                {
                    if (BuildManager.GetCompiledType(virtualPath) == null)
                        failures.Add(virtualPath + ": no type");
                    compiled++;
                }
                catch (Exception ex)
                {
                    failures.Add(virtualPath + ": " + ex.Message);
                }
            }
            Assert.True(failures.Count == 0, String.Join(Environment.NewLine, failures));
            Assert.True(compiled > 0);
        }
    }
}
