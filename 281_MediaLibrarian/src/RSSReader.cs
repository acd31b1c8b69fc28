/*
 * Reads an RSS feed from a URL into a channel title, link and description plus a list of items,
 * each with a title, description, link and publication date. ReadFeeds streams the XML once,
 * filling fields as elements appear, and can stop after a given item count. ReadFeedSafe wraps it
 * and replaces the result with an error state on any exception. Item dates go through ParseDate,
 * which converts RFC 822 stamps using a zone table kept in the ASP.NET cache when a request
 * context exists, and otherwise falls back to general parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Collections;
using MediaLibrarian.WebCode;

/// <summary>
/// RSS Reader
/// </summary>
public class RSSReader
{
    /// <summary>
    /// Cache key for the zone-to-minutes table built in RFCTimeZoneToGMTBias.
    /// </summary>
    private const string TimeZoneCacheKey = "DateTimeParser";
    private string _url;
    private string _title;
    private string _link;
    private string _description;
    public List<RSSItem> _items;

    /// <summary>
    /// Only stores the URL; nothing is fetched until ReadFeeds or ReadFeedSafe runs. Null or empty
    /// input throws.
    /// </summary>
    public RSSReader(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }
        _url = url;
    }

    public string URL
    {
        get
        {
            return _url;
        }
    }

    public string Title
    {
        get
        {
            return _title;
        }
    }

    public string Description
    {
        get
        {
            return _description;
        }
    }

    public string Link
    {
        get
        {
            return _link;
        }
    }

    public List<RSSItem> Items
    {
        get
        {
            // Created on first access so ReadFeeds and callers can add to it without a null check.
            if (_items == null)
            {
                _items = new List<RSSItem>();
            }
            return _items;
        }
    }

    /// <summary>
    /// Should never be an exception from this method.
    /// </summary>
    public bool ReadFeedSafe(int? howMany)
    {
        // Any exception, even one raised after some items were read, clears every item gathered so
        // far and sets placeholder channel text, so the caller gets false and an empty list.
        try
        {
            ReadFeeds(howMany);
            return true;
        }
        catch (Exception)
        {
            Items.Clear();
            _link = string.Empty;
            _title = "ERROR";
            _description = "The RSS feed could not be read.";
            return false;
        }
    }

    private DateTime? ParseDate(string dateTime)
    {
        if (string.IsNullOrEmpty(dateTime))
        {
            return null;
        }
        // Captures day, month abbreviation, year, hour, minute, optional seconds and a zone name
        // or numeric offset as groups 1 to 7. Text that does not match goes to ParseDateSimple.
        Regex RFC822Time = new Regex(
            @"^(?:Mon,\s)?(\d{1,2})\s((?:Jan)|(?:Feb)|(?:Mar)|(?:Apr)|(?:May)|(?:Jun)|(?:Jul)|(?:Aug)" +
            @"|(?:Sep)|(?:Oct)|(?:Nov)|(?:Dec))\s(\d{2,4})\s(\d{1,2}):(\d{1,2})(?::(\d{1,2}))?\s(" +
            @"(?:UT)|(?:GM)|(?:EST)|(?:EDT)|(?:CST)|(?:CDT)|(?:MST)|(?:MDT)|(?:PST)|(?:PDT)|(?:Z)" +
            @"|(?:A)|(?:M)|(?:N)|(?:[+-]\d{4}))",
            RegexOptions.Compiled);
        // The empty entry at index 0 makes IndexOf return the month number directly, for example
        // jan gives 1 and dec gives 12.
        ArrayList months = new ArrayList(new string[]{string.Empty,"jan","feb","mar","apr","may","jun","jul","aug","sep","oct","nov","dec"});
        Match ret = RFC822Time.Match(dateTime);
        if (ret.Success)
        {
            try
            {
                int day = int.Parse(ret.Groups[1].Value, CultureInfo.InvariantCulture);
                int month = months.IndexOf(ret.Groups[2].Value.ToLowerInvariant());
                int year = int.Parse(ret.Groups[3].Value, CultureInfo.InvariantCulture);
                // Short years are widened: 05 becomes 2005, 99 becomes 1999, and 2009 stays as it
                // is.
                year = (year < 50) ? 2000 + year : (year < 1000 ? 1900 + year : year);
                int hour = int.Parse(ret.Groups[4].Value, CultureInfo.InvariantCulture);
                int minute = int.Parse(ret.Groups[5].Value, CultureInfo.InvariantCulture);
                int second = string.IsNullOrEmpty(ret.Groups[6].Value) ? 0 : int.Parse(ret.Groups[6].Value, CultureInfo.InvariantCulture);
                string zone = ret.Groups[7].Value;
                DateTime retDate = new DateTime(year, month, day, hour, minute, second);
                // Subtracting the zone bias moves the time to GMT; for example 10 Jan 2009 12:00
                // EST has bias -5, so 5 hours are added, giving 17:00.
                return retDate.AddHours(RFCTimeZoneToGMTBias(zone) * -1.0);
            }
            catch (FormatException)
            {
                return null;
            }
        }
        return ParseDateSimple(dateTime);
    }


    /// <summary>
    /// Returns the offset from GMT in hours for a zone name or a +hhmm or -hhmm string; names not
    /// in the table yield 0.
    /// </summary>
    private double RFCTimeZoneToGMTBias(string zone)
    {
        Dictionary<string, int> tzCache = null;
        if (HttpContext.Current != null)
        {
            tzCache = HttpContext.Current.Cache[TimeZoneCacheKey] as Dictionary<string, int>;
        }
        // Rebuilt on each call when there is no request context or the cached copy is gone; values
        // are minutes relative to GMT.
        if (tzCache == null)
        {
            tzCache = new Dictionary<string, int>();
            tzCache.Add("GMT", 0); // UTC == GMT
            tzCache.Add("Z", 0); //Zulu Time Zone
            tzCache.Add("EST", -5 * 60);
            tzCache.Add("EDT", -4 * 60);
            tzCache.Add("CST", -6 * 60);
            tzCache.Add("CDT", -5 * 60);
            tzCache.Add("MST", -7 * 60);
            tzCache.Add("MDT", -6 * 60);
            tzCache.Add("PST", -8 * 60);
            tzCache.Add("PDT", -7 * 60);

            tzCache.Add("A", -1 * 60); // Alpha Time Zone 
            tzCache.Add("B", -2 * 60); // Beta
            tzCache.Add("C", -3 * 60); // Charlie
            tzCache.Add("D", -4 * 60); // Delta
            tzCache.Add("E", -5 * 60); // Echo
            tzCache.Add("F", -6 * 60); // Foxtrot
            tzCache.Add("G", -7 * 60); // Golf
            tzCache.Add("H", -8 * 60); // Hotel
            tzCache.Add("I", -9 * 60); // India
            tzCache.Add("K", -10 * 60); // Kilo
            tzCache.Add("L", -11 * 60); // Lima
            tzCache.Add("M", -12 * 60); // Mike

            tzCache.Add("N", 1 * 60); // November
            tzCache.Add("O", 2 * 60); // Oscar
            tzCache.Add("P", 3 * 60); // Papa
            tzCache.Add("Q", 4 * 60); // Quebec
            tzCache.Add("R", 3 * 60); // Romeo
            tzCache.Add("S", 6 * 60); // Sierra
            tzCache.Add("T", 3 * 60); // Tango
            tzCache.Add("U", 8 * 60); // Uniform
            tzCache.Add("V", 3 * 60); // Victor
            tzCache.Add("W", 10 * 60); // Whiskey
            tzCache.Add("X", 3 * 60); // Xray
            tzCache.Add("Y", 12 * 60); // Yankee

            if (HttpContext.Current != null)
            {
                HttpContext.Current.Cache.Insert(TimeZoneCacheKey, tzCache);
            }
        }

        // A leading sign means a numeric offset; for example +0130 gives sign 1, hour 1 and minute
        // 30, returning 1.5. Hours are capped at 23 and minutes at 59.
        if (zone.IndexOfAny(new char[] { '+', '-' }) == 0)
        {
            int sign = (zone[0] == '-') ? -1 : 1;
            string dh = zone.Substring(1).TrimEnd();
            // Two hour digits are required. -Should- always be there if in RSS.
            int hour = Math.Min(23, int.Parse(dh.Substring(0, 2), CultureInfo.InvariantCulture));
            // Two minute digits follow the hour digits.
            int min = Math.Min(59, int.Parse(dh.Substring(2, 2), CultureInfo.InvariantCulture));
            return sign * (hour + (min / 60.0));
        }

        // Names are matched exactly after upper-casing and trimming, so est matches EST.
        string uZone = zone.ToUpper(CultureInfo.InvariantCulture).Trim();
        foreach (string key in tzCache.Keys)
        {
            if (key.Equals(uZone))
            {
                return ((double)(tzCache[key])) / 60.0;
            }
        }
        return 0;
    }

    /// <summary>
    /// Fallback for other formats: parsed with the current culture and converted to local time;
    /// unparsable text gives null.
    /// </summary>
    private DateTime? ParseDateSimple(string pubDate)
    {
        DateTime parsed;
        if (DateTime.TryParse(pubDate, out parsed))
        {
            return parsed.ToLocalTime();
        }
        return null;
    }

    /// <summary>
    /// Read the RSS feed
    /// </summary>
    /// <param name="howMany">If Feeds has more items than "howmany number" parameter will be ignored.</param>
    public void ReadFeeds(int? howMany)
    {
        using XmlTextReader xmlReader = new XmlTextReader(URL);
        // With no resolver set, external DTDs and entities referenced by the feed are not fetched.
        xmlReader.XmlResolver = null;
        int currentProcessedItemsCount = 0;
        // Iterate through the feeds
        while (xmlReader.Read())
        {
            // Checked on every node, so once howMany items have been added the method returns at
            // once and later elements are not read.
            if (howMany != null && currentProcessedItemsCount >= howMany.Value)
            {
                return;
            }
            // Start with LIST ELEMENT items
            if (xmlReader.NodeType == XmlNodeType.Element)
            {
                // Channel-level names are compared case-sensitively, unlike the item names below.
                switch (xmlReader.Name)
                {
                    case "title":
                        _title = xmlReader.ReadString();
                        break;
                    case "link":
                        _link = xmlReader.ReadString();
                        break;
                    case "description":
                        _description = xmlReader.ReadString();
                        break;
                    case "image":
                        // skip over Image element
                        do
                        {
                            if (xmlReader.Name == "image" && xmlReader.NodeType == XmlNodeType.EndElement)
                            {
                                break;
                            }
                        }
                        while (xmlReader.Read());
                        break;
                }
            }
            if (xmlReader.Name == "item")
            {
                RSSItem item = new RSSItem();
                // Iterate through the item feeds
                while ((xmlReader.Name != "item" || xmlReader.NodeType != XmlNodeType.EndElement) && xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Item element names are lower-cased, so pubDate is caught by the pubdate
                        // case.
                        switch (xmlReader.Name.ToLower())
                        {
                            case "title":
                                item.Title = xmlReader.ReadString();
                                break;
                            case "description":
                                item.Description = xmlReader.ReadString();
                                break;
                            case "link":
                                item.Link = xmlReader.ReadString();
                                break;
                            case "pubdate":
                                item.PubDate = ParseDate(xmlReader.ReadString()) ;
                                break;
                        }
                    }
                }
                // Add the item, that was created above, to the List
                Items.Add(item);
                currentProcessedItemsCount++;
            }
        }
        return;
    }
}
