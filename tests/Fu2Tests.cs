using System;
using System.Collections.Generic;
using MediaLibrarian.Tests.Host;
using MediaLibrarianCore;
using Xunit;

namespace MediaLibrarian.Tests
{
    public class Fu2Tests
    {
        [Fact]
        public void Scratch()
        {
            WebHost.SetUp.Run(() => { if (SiteManager.Instance.Retrieve("ff-one") == null) SiteManager.Instance.Save(new Site { SiteName = "ff-one", Created = DateTime.Now }); });
            HostResponse form = WebHost.SetUp.Get("/TestPages/Fu2/FunFacts.aspx", "sn=ff-one");
            System.IO.File.WriteAllText("/tmp/fu2exp/r1.html", form.Status + "\n" + form.Text);
            HostResponse ins = Forms.Post("/TestPages/Fu2/FunFacts.aspx", new Dictionary<string, string> { { "ManageFunFacts1$txtDateTime", "3/4/2021" }, { "ManageFunFacts1$txtDescription", "first & fact" }, { "ManageFunFacts1$btnInsertFunFact", "Save" } }, form, "sn=ff-one");
            System.IO.File.WriteAllText("/tmp/fu2exp/r2.html", ins.Status + "\n" + ins.Text);
        }
    }
}
