using System.Collections.Specialized;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls;
using zalnoRo.WebControls.WebParts;
using Xunit;

namespace MediaLibrarian.Tests
{
    public class ZalnoRoWebControlsTests
    {
        #region Helpers

        public class EditedWebPart : WebPart
        {
            [WebBrowsable, Personalizable, WebDisplayName("How many")]
            public int Count { get; set; }

            [Personalizable]
            public string NotBrowsable { get; set; }
        }

        private class PartTemplate : ITemplate
        {
            public void InstantiateIn(Control container)
            {
                container.Controls.Add(new PropertyGridEditorPart { ID = "Part1" });
            }
        }

        private static string render(Control control)
        {
            var writer = new StringWriter();
            control.RenderControl(new HtmlTextWriter(writer));
            return writer.ToString();
        }

        /// <summary>
        /// Stands for the page: Mono's Page can't be built outside an ASP.NET application domain
        /// (its constructor reads the web configuration).
        /// </summary>
        private class NamingRoot : Control, INamingContainer { }

        /// <summary>A zone under a naming root editing a new EditedWebPart, with one PropertyGridEditorPart.</summary>
        private static EditorZone createZone(out EditedWebPart webPart, out PropertyGridEditorPart part)
        {
            var root = new NamingRoot();
            var zone = new EditorZone { ID = "EditorZone", ZoneTemplate = new PartTemplate() };
            root.Controls.Add(zone);
            // As on a page: the zone's parts exist before the manager hands it the web part.
            part = (PropertyGridEditorPart)zone.FindControl("Part1");
            webPart = new EditedWebPart { ID = "WebPart1", Count = 3 };
            zone.WebPartToEdit = webPart;
            part.SyncChanges();
            return zone;
        }

        #endregion

        #region Plain controls

        [Theory]
        [InlineData(25f, 200f, "width:12.5%")]
        [InlineData(150f, 100f, "width:100%")]
        [InlineData(-5f, 100f, "width:0%")]
        [InlineData(5f, 0f, "width:100%")]
        [InlineData(0f, 0f, "width:0%")]
        public void GaugeBar_FillIsValueShareOfMaximumClamped(float value, float maximum, string expectedWidth)
        {
            var gauge = new GaugeBar { Value = value, Maximum = maximum, Width = Unit.Pixel(200) };
            string html = render(gauge);
            Assert.Contains("width:200px", html);
            Assert.Contains(expectedWidth + ";", html.Substring(html.IndexOf(GaugeBar.FillCssClass)));
        }

        [Theory]
        [InlineData(1, 1, true)]
        [InlineData(0, 1, false)]
        [InlineData(1, 2, false)]
        [InlineData(0, 0, true)]
        public void CheckBoxListValidator_ValidWhenEnoughItemsAreTicked(int ticked, int minimum, bool expectedValid)
        {
            var root = new NamingRoot();
            var list = new CheckBoxList { ID = "cbList" };
            list.Items.Add("a");
            list.Items.Add("b");
            for (int i = 0; i < ticked; i++)
                list.Items[i].Selected = true;
            var validator = new CheckBoxListValidator { ID = "Validator1", ControlToValidate = "cbList", MinimumNumberOfSelectedCheckBoxes = minimum };
            root.Controls.Add(list);
            root.Controls.Add(validator);

            validator.Validate();

            Assert.Equal(expectedValid, validator.IsValid);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void CustomForm_DoNotRenderFormTagLeavesOutOnlyTheTag(bool doNotRenderFormTag, bool expectFormTag)
        {
            var form = new CustomForm { ID = "form1", DoNotRenderFormTag = doNotRenderFormTag };
            form.Controls.Add(new LiteralControl("<p>content</p>"));

            string html = render(form);

            Assert.Contains("<p>content</p>", html);
            Assert.Equal(expectFormTag, html.Contains("<form"));
        }

        [Fact]
        public void HtmlTableWithColumns_RendersColElementsBeforeTheRows()
        {
            var table = new HtmlTableWithColumns();
            var column = new HtmlTableColumn();
            column.Attributes.Add("class", "levelColumn");
            column.Style.Add(HtmlTextWriterStyle.Width, "33%");
            table.Columns.Add(column);
            table.Rows.Add(new System.Web.UI.HtmlControls.HtmlTableRow());

            string html = render(table);

            int col = html.IndexOf("<col ");
            Assert.True(col >= 0, html);
            Assert.Contains("class=\"levelColumn\"", html);
            Assert.Contains("width:33%", html);
            Assert.True(col < html.IndexOf("<tr"), html);
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("http://spam.example", false)]
        public void InvisibleCaptcha_RejectsAFilledTrapField(string posted, bool expectedValid)
        {
            var root = new NamingRoot();
            var captcha = new InvisibleCaptcha { ID = "Captcha1" };
            root.Controls.Add(captcha);
            Assert.Contains("name=\"" + captcha.UniqueID + "\"", render(captcha));

            ((IPostBackDataHandler)captcha).LoadPostData(captcha.UniqueID, new NameValueCollection { { captcha.UniqueID, posted } });
            captcha.Validate();

            Assert.Equal(expectedValid, captcha.IsValid);
        }

        [Theory]
        [InlineData(null, "window.open(")]
        [InlineData("", "onclick=\"\"")]
        public void RemoteWindowLink_OpensAWindowUnlessOnclickIsSet(string onclick, string expected)
        {
            var link = new RemoteWindowLink { NavigateUrl = "http://localhost/help.aspx" };
            if (onclick != null)
                link.Attributes["onclick"] = onclick;

            string html = render(link);

            Assert.Contains(expected, html);
            Assert.Equal(onclick == null, html.Contains("window.open("));
        }

        #endregion

        #region Web parts

        [Fact]
        public void PropertyGridEditorPart_AppliesAConvertedValue()
        {
            EditedWebPart webPart;
            PropertyGridEditorPart part;
            createZone(out webPart, out part);
            var editor = (TextBox)part.FindControl("edCount");
            Assert.Equal("3", editor.Text);

            editor.Text = "42";

            Assert.True(part.ApplyChanges());
            Assert.Equal(42, webPart.Count);
        }

        [Fact]
        public void PropertyGridEditorPart_RejectsAValueThatDoesNotConvert()
        {
            EditedWebPart webPart;
            PropertyGridEditorPart part;
            createZone(out webPart, out part);
            ((TextBox)part.FindControl("edCount")).Text = "many";

            Assert.False(part.ApplyChanges());
            Assert.Equal(3, webPart.Count);
            Assert.Contains("How many: &#39;many&#39; is not a valid value.", render(part));
        }

        [Theory]
        [InlineData(PropertyGridEditorRenderMode.Grid, true)]
        [InlineData(PropertyGridEditorRenderMode.PropertyGrid, false)]
        public void PropertyGridEditorPart_RendersTheDisplayNameBesideOrAboveTheEditor(PropertyGridEditorRenderMode mode, bool expectGridCell)
        {
            EditedWebPart webPart;
            PropertyGridEditorPart part;
            createZone(out webPart, out part);
            part.RenderMode = mode;

            string html = render(part);

            Assert.Equal(expectGridCell, html.Contains("<td>How many</td>"));
            Assert.True(html.IndexOf("How many") < html.IndexOf("<input"), html);
            Assert.DoesNotContain("NotBrowsable", html);
        }

        [Theory]
        [InlineData("7", true)]
        [InlineData("seven", false)]
        public void EditorZone_RaisesApplyClickedAfterTheChangesAreApplied(string input, bool expectRaised)
        {
            EditedWebPart webPart;
            PropertyGridEditorPart part;
            EditorZone zone = createZone(out webPart, out part);
            ((TextBox)part.FindControl("edCount")).Text = input;
            int countWhenRaised = -1;
            zone.ApplyClicked += (sender, e) => countWhenRaised = webPart.Count;

            ((IPostBackEventHandler)zone.FindControl(EditorZone.ApplyButtonID)).RaisePostBackEvent(null);

            Assert.Equal(expectRaised ? 7 : -1, countWhenRaised);
        }

        [Fact]
        public void EditorZone_RendersNothingWithoutAWebPartToEdit()
        {
            EditedWebPart webPart;
            PropertyGridEditorPart part;
            EditorZone zone = createZone(out webPart, out part);
            Assert.Contains(EditorZone.ApplyButtonID, render(zone));

            zone.WebPartToEdit = null;

            Assert.Equal(string.Empty, render(zone));
        }

        #endregion
    }
}
