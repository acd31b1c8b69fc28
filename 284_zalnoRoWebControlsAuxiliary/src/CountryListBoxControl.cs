/*
 * A drop-down list that fills itself with the country names from CountryLookup.Countries and, on a
 * first (non-postback) request, preselects the country that CountryLookup reports for the client's
 * IP address, read from a GeoIP data file. Items are loaded in OnInit, and the lookup runs in
 * OnPreRender. Settings persist in ViewState. With CacheDatabase on, the file's contents are kept
 * in the ASP.NET cache under "GeoIPData". Setting SelectedValue switches the lookup off, and the
 * data-binding properties are overridden to read as empty or null.
 */
namespace zalnoRo.WebControls.Auxiliary
{
	#region System NameSpaces
	using System;
	using System.Web;
    using System.IO;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Collections;
	using System.Web.Caching;
    using System.Web.Compilation;
    using System.Web.UI;
    using System.Web.UI.Design;
    using System.Web.UI.WebControls;
	#endregion

	/// <summary>
	/// This control is a dropdowncontrol to display country names.
	/// </summary>
	[DefaultProperty("GeoIPFile"),
		ToolboxData("<{0}:CountryListBoxControl runat=server></{0}:CountryListBoxControl>")]
    public class CountryListBoxControl : DropDownList
	{
		const string GeoIPFileName = "GeoIP.dat";


		//Whether to cache GeoIP db
		[
		Category("Caching"),
		Bindable(true),
		DefaultValue(false),
		Description("Determines whether to keep GeoIP database in cache")
		]
		public bool CacheDatabase
		{
			get
			{
				object http = ViewState["CacheDatabase"];
				// An unset ViewState entry reads as false, matching DefaultValue(false).
				return http != null && (bool) http;
			}

			set
			{
				ViewState["CacheDatabase"] = value;
				// Turning caching off evicts the shared cache entry, so a later enable reloads it
				// from the file; this is skipped when there is no Context.
				if (!value && Context != null)
				{
					Context.Cache.Remove("GeoIPData");
				}
			}
		}

		//Whether to lookup GeoIP or not
		[
		Category("Data"),
		Bindable(true),
		DefaultValue(true),
		Description("Whether to perform Country lookup using IP address and GeoIP.dat file")
		]
		public bool PerformCountryLookup
		{
			get
			{
				object http = ViewState["PerformCountryLookup"];
				// An unset entry reads as true, so the lookup is on by default.
				return http == null || (bool) http;
			}
			set
			{
				ViewState["PerformCountryLookup"] = value;
			}
		}

		//Get physical path of GeoIP database
		[
		Category("Data"),
		Bindable(true),
		DefaultValue(GeoIPFileName),
		Description("The physical path to GeoIP database file.\nCopyright (c) http://MaxMind.com"),
		Editor(typeof(UrlEditor), typeof(UITypeEditor))
		]
		public string GeoIPFile
		{
			get
			{
				string http = (string) ViewState["GeoIPFile"];
				if (http == null || http.Length == 0)
				{
					return GeoIPFileName;
				}
				// Example: "data/geo" becomes "data/geo.dat". The comparison is case-sensitive, so
				// "geo.DAT" becomes "geo.DAT.dat".
				return (Path.GetExtension(http) != ".dat") ? (http + ".dat") : (http);
			}

			set
			{
				ViewState["GeoIPFile"] = value;
			}
		}

		//Disabled inherited property
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string DataMember
		{
			get
			{
				// Only the getter is overridden, so reads of this property yield an empty string
				// whatever is assigned.
				return string.Empty;
			}
		}

		//Disabled inherited property
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override object DataSource
		{
			get
			{
				return null;
			}
		}

		//Disabled inherited property
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string DataTextField
		{
			get
			{
				return string.Empty;
			}
		}
		//Disabled inherited property
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string DataValueField
		{
			get
			{
				return string.Empty;
			}
		}

		//Disabled inherited property
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Bindable(false),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string DataTextFormatString
		{
			get
			{
				return string.Empty;
			}
		}

		//Overriden property; setting a value turns off the lookup
		public override string SelectedValue
		{
			get { return base.SelectedValue; }
			set
			{
				// Switched off before assigning, so OnPreRender will not replace this explicit
				// value with the looked-up country.
				PerformCountryLookup = false;
				base.SelectedValue = value;
			}
		}

		//Get the physical path of GeoIP database
		private string FullGeoIPFilePath
		{
			get
			{
				if (Context == null)
				{
					throw new InvalidOperationException("HttpContext can not be null while getting full GeoIP file path.");
				}

				// MapPath resolves the configured path against the application. A missing file
				// throws, with GeoIPFile as the parameter name.
				string GeoIPFilePath = Context.Server.MapPath(GeoIPFile);

				if (!File.Exists(GeoIPFilePath))
				{
					throw new ArgumentException(string.Format("GeoIP database file not found at {0}.", GeoIPFilePath), GeoIPFile);
				}
				return GeoIPFilePath;
			}
		}

		//Overriden method invoked when the object is being initialized
		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			// LoadCountries returns early when items already exist, so the list is not filled
			// twice.
			LoadCountries();
			base.OnInit(e);
		}
		#endregion OnInit

		//Overriden method invoked before the object is rendered
		#region OnPreRender
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// On postbacks, or when the lookup is disabled, the current selection is left as it
			// is.
			if (Page.IsPostBack || !PerformCountryLookup)
			{
				return;
			}

			CountryLookup cl;

			string res;

			if (CacheDatabase)
			{
				// The file is read only when the entry is absent. The CacheDependency evicts the
				// entry when the file changes.
				if (Context.Cache.Get("GeoIPData") == null)
				{
					Context.Cache.Insert("GeoIPData", 
						CountryLookup.FileToMemory(FullGeoIPFilePath), 
						new CacheDependency(FullGeoIPFilePath));
				}
				cl = new CountryLookup((MemoryStream) Context.Cache.Get("GeoIPData"));
				res = cl.lookupCountryName(Page.Request.UserHostAddress);
				// ListItem equality compares both text and value, so only an item whose text and
				// value both equal the returned name matches; a name not in the list gives an
				// index of -1.
				SelectedIndex = Items.IndexOf(new ListItem(res, res));
			}
			else
			{
				// Without caching, the file is opened by path on every qualifying request.
				CountryLookup c = new CountryLookup(FullGeoIPFilePath);
				string r = c.lookupCountryName(Page.Request.UserHostAddress);
				SelectedIndex = Items.IndexOf(new ListItem(r, r));
			}
		}
		#endregion OnPreRender

		//Method to load countries in the dropdown
		protected void LoadCountries()
		{
			if (this.Items.Count > 0)
				return;

			ArrayList countries = CountryLookup.Countries;
			foreach (string country in countries)
			{
				this.Items.Add(new ListItem(country, country));
			}

			// The placeholder has an empty value and is inserted at index 0 only if an identical
			// item is not already present.
			ListItem li = new ListItem("-Select Country-", "");

			if (!this.Items.Contains(li))
			{
				this.Items.Insert(0, li);
			}
		}
	}
}
