using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml.Serialization;
using MediaLibrarianCore;

/// <summary>
/// The profile's properties are stored by the portal itself (ProfileValueManager), each
/// serialized as XML under its name: a signed-in member's under the member, a visitor's under the
/// id of the visitor's cookie. A property is read at its first use in a request and stored again
/// at the end of the request (ProfileCommonModule) when it was changed. To add a property, write
/// in a partial ProfileCommon of your own:
/// <code>public ViewedClassifiedIDsDictionary ViewedClassifiedIDs
/// {
///     get { return GetStoredValue&lt;ViewedClassifiedIDsDictionary&gt;("ViewedClassifiedIDs"); }
///     set { SetStoredValue("ViewedClassifiedIDs", value); }
/// }</code>
/// (the type needs a public parameterless constructor and must serialize with XmlSerializer).
/// </summary>
public partial class ProfileCommon
{
    public const string VisitorCookieName = "MediaLibrarian.VisitorID";
    public const int VisitorCookieDays = 365;

    private static readonly Dictionary<Type, XmlSerializer> _serializers = new Dictionary<Type, XmlSerializer>();

    private readonly HttpContext _context;
    private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
    private readonly Dictionary<string, string> _storedValues = new Dictionary<string, string>();
    private string _owner;

    public ProfileCommon(HttpContext context)
    {
        if (context == null) throw new ArgumentNullException("context", "context can't be null");
        _context = context;
    }

    /// <summary>
    /// Whose profile it is; a visitor without the cookie gets one.
    /// </summary>
    public string Owner
    {
        get
        {
            if (_owner == null)
            {
                Guid? userID = _context.Request.IsAuthenticated ? SecurityHelper.GetCurrentUserMembershipID() : null;
                _owner = userID.HasValue ? "user:" + userID.Value : "visitor:" + getVisitorID();
            }
            return _owner;
        }
    }

    private Guid getVisitorID()
    {
        HttpCookie cookie = _context.Request.Cookies[VisitorCookieName];
        Guid visitorID;
        if (cookie != null && Guid.TryParse(cookie.Value, out visitorID))
            return visitorID;
        visitorID = Guid.NewGuid();
        _context.Response.Cookies.Add(new HttpCookie(VisitorCookieName, visitorID.ToString()) { Expires = DateTime.Now.AddDays(VisitorCookieDays), HttpOnly = true });
        return visitorID;
    }

    /// <summary>
    /// The value of the property: the stored one, or a new T when none is stored.
    /// </summary>
    protected T GetStoredValue<T>(string propertyName) where T : class, new()
    {
        object value;
        if (!_values.TryGetValue(propertyName, out value))
        {
            string stored = ProfileValueManager.Instance.GetValue(Owner, propertyName);
            _storedValues[propertyName] = stored;
            value = stored == null ? new T() : getSerializer(typeof(T)).Deserialize(new StringReader(stored));
            _values[propertyName] = value;
        }
        return (T)value;
    }

    protected void SetStoredValue<T>(string propertyName, T value) where T : class, new()
    {
        if (!_storedValues.ContainsKey(propertyName))
            _storedValues[propertyName] = ProfileValueManager.Instance.GetValue(Owner, propertyName);
        _values[propertyName] = value ?? new T();
    }

    /// <summary>
    /// Stores the properties read or set in this request that changed.
    /// </summary>
    public override void Save()
    {
        foreach (KeyValuePair<string, object> property in _values)
        {
            var text = new StringWriter();
            getSerializer(property.Value.GetType()).Serialize(text, property.Value);
            string value = text.ToString();
            if (value != _storedValues[property.Key])
            {
                ProfileValueManager.Instance.SetValue(Owner, property.Key, value);
                _storedValues[property.Key] = value;
            }
        }
    }

    private static XmlSerializer getSerializer(Type type)
    {
        lock (_serializers)
        {
            XmlSerializer serializer;
            if (!_serializers.TryGetValue(type, out serializer))
                _serializers[type] = serializer = new XmlSerializer(type);
            return serializer;
        }
    }
}
