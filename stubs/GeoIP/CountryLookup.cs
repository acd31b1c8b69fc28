// Stand-in for the legacy GeoIP country lookup class that CountryListBoxControl (284) calls; the
// original library and its GeoIP.dat database can't be had here. Only the members the control calls.
// Countries come from the framework's own region list. The database file is this stand-in's own
// plain text: one range a line, "first-address last-address Country Name" (IPv4), '#' for comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public class CountryLookup
{
    private static ArrayList _countries;
    private readonly List<KeyValuePair<uint, KeyValuePair<uint, string>>> _ranges = new List<KeyValuePair<uint, KeyValuePair<uint, string>>>();

    /// <summary>
    /// The English names of the countries, sorted, without duplicates.
    /// </summary>
    public static ArrayList Countries
    {
        get
        {
            if (_countries == null)
            {
                var names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    try { names.Add(new RegionInfo(culture.Name).EnglishName); }
                    catch (ArgumentException) { }
                }
                _countries = new ArrayList(names.ToArray());
            }
            return _countries;
        }
    }

    /// <summary>
    /// Reads the whole database file into memory, for callers that cache it.
    /// </summary>
    public static MemoryStream FileToMemory(string path)
    {
        if (path == null) throw new ArgumentNullException("path", "path can't be null");
        return new MemoryStream(File.ReadAllBytes(path));
    }

    public CountryLookup(string path) : this(FileToMemory(path))
    {
    }

    public CountryLookup(MemoryStream data)
    {
        if (data == null) throw new ArgumentNullException("data", "data can't be null");
        foreach (string raw in Encoding.UTF8.GetString(data.ToArray()).Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            string[] parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                throw new FormatException(String.Format("Invalid GeoIP range line '{0}'.", line));
            _ranges.Add(new KeyValuePair<uint, KeyValuePair<uint, string>>(ToNumber(parts[0]),
                new KeyValuePair<uint, string>(ToNumber(parts[1]), parts[2].Trim())));
        }
    }

    /// <summary>
    /// The country name of the range that holds the address, or "N/A" when none does or the
    /// address is not IPv4.
    /// </summary>
    public string lookupCountryName(string address)
    {
        IPAddress ip;
        if (!IPAddress.TryParse(address ?? String.Empty, out ip) || ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            return "N/A";
        uint n = ToNumber(address);
        foreach (var range in _ranges)
            if (n >= range.Key && n <= range.Value.Key)
                return range.Value.Value;
        return "N/A";
    }

    private static uint ToNumber(string address)
    {
        byte[] b = IPAddress.Parse(address).GetAddressBytes();
        if (b.Length != 4)
            throw new FormatException(String.Format("'{0}' is not an IPv4 address.", address));
        return ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
    }
}
