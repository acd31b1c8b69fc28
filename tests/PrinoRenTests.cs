using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using PrinoRen;
using PrinoRen.Cryptography;
using PrinoRen.Extensions;
using PrinoRen.ExtensionMethods;
using PrinoRen.Security;
using Xunit;

namespace MediaLibrarian.Tests
{
	public class PrinoRenTests
	{
		#region test types

		public class Site
		{
			public string ID { get; set; }
			[DataObjectField(true)]
			public string SiteName { get; set; }
		}

		public class Widget
		{
			public Guid WidgetID { get; set; }
		}

		public class Nameless
		{
			public string Name { get; set; }
		}

		[LicenseProvider(typeof(PrinoRen.LicenseProvider))]
		public class Licensed
		{
		}

		private static readonly Regex UrlSafe = new Regex("^[A-Za-z0-9_-]+$");

		private static string Tamper(string text)
		{
			int i = text.Length / 2;
			return text.Substring(0, i) + (text[i] == 'A' ? 'B' : 'A') + text.Substring(i + 1);
		}

		#endregion

		#region ConversionHelper

		[Fact]
		public void Text2Html_EndsEveryLineWithABreak()
		{
			Assert.Equal("a<br>b<br>", ConversionHelper.Text2Html("a" + Environment.NewLine + "b", false));
		}

		[Fact]
		public void Text2Html_EncodesMarkupWhenAsked_ButNotItsOwnBreaks()
		{
			Assert.Equal("&lt;b&gt;&quot;x&quot;<br>y<br>", ConversionHelper.Text2Html("<b>\"x\"" + Environment.NewLine + "y", true));
		}

		[Fact]
		public void Html2Text_DropsTagsAndScripts()
		{
			Assert.Equal("Hi", ConversionHelper.Html2Text("<p><b>Hi</b><script>alert(1)</script></p>"));
		}

		[Fact]
		public void Html2Text_CollapsesSpaceRunsToOne()
		{
			Assert.Equal("Hello big world", ConversionHelper.Html2Text("<p>Hello   big <b>world</b></p>"));
		}

		[Fact]
		public void Html2TextExtended_DropsTagsAndCollapsesSpaceRunsToOne()
		{
			Assert.Equal("Hello big world", ConversionHelper.Html2TextExtended("<p>Hello   big <b>world</b></p>"));
		}

		[Fact]
		public void CutText_CutsAtTheFirstBreakWithinTheLimit()
		{
			Assert.Equal("Hello...", ConversionHelper.CutText("Hello\rWorld", 20));
		}

		[Fact]
		public void CutText_CutsAtTheLimitWithoutABreak()
		{
			Assert.Equal("abcd...", ConversionHelper.CutText("abcdefghij", 4));
		}

		[Fact]
		public void DelimitedStringToList_ConvertsPiecesAndDropsEmptyOnes()
		{
			Assert.Equal(new List<int> { 1, 2, 3 }, ConversionHelper.DelimitedStringToList<int>("1, 2,,3", new[] { ',', ' ' }));
		}

		#endregion

		#region ControlsHelper and EnumerableExtensions

		[Fact]
		public void FindControlRecursive_FindsANestedControl()
		{
			var root = new Panel { ID = "root" };
			var middle = new Panel { ID = "middle" };
			var deep = new TextBox { ID = "deep" };
			root.Controls.Add(middle);
			middle.Controls.Add(deep);

			Assert.Same(deep, ControlsHelper.FindControlRecursive(root, "deep"));
			Assert.Null(ControlsHelper.FindControlRecursive(root, "none"));
		}

		[Fact]
		public void IsValueOnList_IgnoresCase()
		{
			var list = new DropDownList();
			list.Items.Add("ABC");

			Assert.True(ControlsHelper.IsValueOnList(list, "abc"));
			Assert.False(ControlsHelper.IsValueOnList(list, "abd"));
			Assert.False(ControlsHelper.IsValueOnList(list, null));
		}

		[Fact]
		public void GetPreviewString_MeasuresTheTextWithoutMarkup()
		{
			Assert.Equal("abc", ControlsHelper.GetPreviewString("<b>abc</b>", 5));
			Assert.Equal("abcde...", ControlsHelper.GetPreviewString("<p>abcdefghij</p>", 5));
		}

		[Fact]
		public void ToTable_MakesAColumnPerPropertyAndNullsDBNull()
		{
			var items = new[] { new { Name = "a", Count = (int?)1 }, new { Name = "b", Count = (int?)null } };

			DataTable table = items.ToTable();

			Assert.Equal(typeof(int), table.Columns["Count"].DataType);
			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("b", table.Rows[1]["Name"]);
			Assert.Equal(DBNull.Value, table.Rows[1]["Count"]);
		}

		#endregion

		#region Extensions

		[Fact]
		public void ConvertToType_UsesTheTypeConverter()
		{
			var guid = Guid.NewGuid();
			Assert.Equal(guid, guid.ToString().ConvertToType<Guid>());
			Assert.Equal(42, "42".ConvertToType<int>());
			Assert.Equal(DayOfWeek.Friday, "Friday".ConvertToType<DayOfWeek>());
			Assert.ThrowsAny<Exception>(() => "x".ConvertToType<int>());
		}

		[Fact]
		public void GetID_PrefersThePrimaryKeyProperty()
		{
			Assert.Equal("mysite", new Site { ID = "other", SiteName = "mysite" }.GetID<Site, string>());
		}

		[Fact]
		public void GetID_FallsBackToTypeNameID()
		{
			var guid = Guid.NewGuid();
			Assert.Equal(guid, new Widget { WidgetID = guid }.GetID<Widget, Guid>());
			Assert.Throws<InvalidOperationException>(() => new Nameless().GetID<Nameless, string>());
		}

		#endregion

		#region Security and cryptography

		[Fact]
		public void SecureQueryParameter_RoundTripsValueAndSalt()
		{
			var guid = Guid.NewGuid();
			string encrypted = new GuidQueryParameter(guid, null) { Salt = "mysite" }.EncryptedString;

			var read = new GuidQueryParameter(Guid.Empty, encrypted) { Expiration = TimeSpan.Zero };

			Assert.Matches(UrlSafe, encrypted);
			Assert.Equal(guid, read.DecryptedValue);
			Assert.Equal("mysite", read.Salt);
			Assert.False(read.IsExpired());
			Assert.Equal(DayOfWeek.Friday, new SecureQueryParameter<DayOfWeek>(default(DayOfWeek),
				new SecureQueryParameter<DayOfWeek>(DayOfWeek.Friday, null).ToString()).DecryptedValue);
		}

		[Fact]
		public void SecureQueryParameter_RejectsATamperedString()
		{
			string encrypted = new SecureQueryParameter<bool>(true, null) { Salt = "mysite" }.EncryptedString;

			Assert.Throws<CryptographicException>(() => new SecureQueryParameter<bool>(false, Tamper(encrypted)));
		}

		[Fact]
		public void SecureQueryParameter_ExpiresAfterItsExpiration()
		{
			string expired = new GuidQueryParameter(Guid.NewGuid(), null) { Expiration = TimeSpan.FromMinutes(-1) }.EncryptedString;
			string live = new GuidQueryParameter(Guid.NewGuid(), null) { Expiration = TimeSpan.FromMinutes(5) }.EncryptedString;

			Assert.True(new GuidQueryParameter(Guid.Empty, expired) { Expiration = TimeSpan.Zero }.IsExpired());
			Assert.False(new GuidQueryParameter(Guid.Empty, live) { Expiration = TimeSpan.Zero }.IsExpired());
		}

		[Fact]
		public void SecureQueryParameter_NeedsAValueOrAnEncryptedString()
		{
			Assert.Throws<ArgumentNullException>(() => new GuidQueryParameter(Guid.Empty, null));
		}

		[Theory]
		[InlineData(CryptoTypes.encTypeDES)]
		[InlineData(CryptoTypes.encTypeRC2)]
		[InlineData(CryptoTypes.encTypeRijndael)]
		[InlineData(CryptoTypes.encTypeTripleDES)]
		public void Symmetric_RoundTripsURLSafe(CryptoTypes cryptoType)
		{
			var crypto = new Symmetric(cryptoType);

			string encrypted = crypto.EncryptURLSafe("site name +/?");

			Assert.Matches(UrlSafe, encrypted);
			Assert.Equal("site name +/?", new Symmetric(cryptoType).DecryptURLSafe(encrypted));
		}

		[Fact]
		public void Symmetric_RejectsATamperedValue()
		{
			string encrypted = new Symmetric().EncryptURLSafe(bool.TrueString);

			Assert.Throws<CryptographicException>(() => new Symmetric().DecryptURLSafe(Tamper(encrypted)));
		}

		[Fact]
		public void ShortGuid_RoundTripsIn22URLSafeCharacters()
		{
			var guid = Guid.NewGuid();

			string text = ((ShortGuid)guid).ToString();
			Guid back = ShortGuid.Parse(text);

			Assert.Equal(22, text.Length);
			Assert.Matches(UrlSafe, text);
			Assert.Equal(guid, back);
			Assert.Throws<FormatException>(() => ShortGuid.Parse(guid.ToString()));
		}

		[Fact]
		public void LicenseProvider_GrantsNoLicence()
		{
			Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(Licensed)));
		}

		#endregion
	}
}
