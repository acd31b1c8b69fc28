using System.Text.RegularExpressions;
using System.Web;
using MediaLibrarian.Tests.Host;
using Xunit;

namespace MediaLibrarian.Tests
{
    /// <summary>
    /// The library controls on a page, declared as the site's markup declares them.
    /// </summary>
    public class LibraryControlsTests
    {
        private static readonly HostResponse _page = WebHost.SetUp.Get("/TestPages/Libraries.aspx");

        [Fact]
        public void DatePicker_RendersWithItsScriptAndSkin()
        {
            Assert.Equal(200, _page.Status);
            Assert.Contains("size=\"13\"", _page.Text);
            Assert.Contains(".dpTitleTD {background-color: #5a9a3c", _page.Text);
            Match script = Regex.Match(_page.Text, "src=\"/?WebResource.axd\\?([^\"]+)\"");
            Assert.True(script.Success, _page.Text);
            HostResponse js = WebHost.SetUp.Get("/WebResource.axd", HttpUtility.HtmlDecode(script.Groups[1].Value));
            Assert.Contains("function displayDatePicker(", js.Text);
        }

        [Fact]
        public void XmlDropDownList_FlattensTheXmlTreeWithNestingPrefixes()
        {
            Assert.Matches("<option value=\"1\">Cars</option>\\s*<option value=\"2\">-Sedans</option>\\s*<option value=\"Homes\">Homes</option>", _page.Text);
        }

        [Fact]
        public void GridViewEx_AddsPagingInfoAndNextButton()
        {
            // On the first page: the extra "next" link, then the info cell; no extra "previous" link.
            Assert.Contains("&gt;</a></td><td>[page 1 of 3, items 1 to 2 of 5]</td>", _page.Text);
            Assert.DoesNotContain("&lt;</a>", _page.Text);
        }

        [Fact]
        public void CountryListBox_ListsCountriesAndSelectsTheVisitorsCountry()
        {
            Assert.Matches("id=\"Country1\" class=\"styledcombo\">\\s*<option value=\"\">-Select Country-</option>", _page.Text);
            Assert.Contains("<option value=\"Germany\">Germany</option>", _page.Text);
            Assert.Equal(2, Regex.Matches(_page.Text, "<option selected=\"selected\" value=\"Ireland\">").Count);
        }
    }
}
