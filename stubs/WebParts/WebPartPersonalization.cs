// Stands in for System.Web.UI.WebControls.WebParts.WebPartPersonalization and
// PersonalizationProvider of the .NET Framework, which Mono's System.Web lacks. The provider is the
// default one of Web.config's <webParts><personalization> section; it stores one text per page
// (the shared scope only) and says who may change it. The text is XML written here: each web
// part's zone, index in the zone, closed flag, for dynamic parts the control's source (user
// control path or type), ID, title and authorization filter, and the invariant text of each
// [Personalizable] property of the part's WebBrowsableObject.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Provider;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Web.Configuration;
using System.Xml;

namespace System.Web.UI.WebControls.WebParts
{
    /// <summary>
    /// Stores the personalization of web-part pages.
    /// </summary>
    public abstract class PersonalizationProvider : ProviderBase
    {
        /// <summary>
        /// The saved personalization of the page at the app-relative path, or null.
        /// </summary>
        protected internal abstract string LoadPersonalizationData(WebPartManager webPartManager, string path);

        protected internal abstract void SavePersonalizationData(WebPartManager webPartManager, string path, string data);

        /// <summary>
        /// Drops the saved personalization of the page, so its declared layout applies again.
        /// </summary>
        protected internal abstract void ResetPersonalizationData(WebPartManager webPartManager, string path);

        /// <summary>
        /// Whether the current user may change the page's personalization.
        /// </summary>
        protected internal abstract bool CanModifyPersonalization(WebPartManager webPartManager);
    }

    /// <summary>
    /// The personalization of a manager's page, through the configured provider.
    /// </summary>
    public class WebPartPersonalization
    {
        private static readonly object _syncLock = new object();
        private static PersonalizationProvider _provider;

        private readonly WebPartManager _owner;
        private bool? _isModifiable;

        internal WebPartPersonalization(WebPartManager owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The default provider of Web.config's webParts/personalization section.
        /// </summary>
        public static PersonalizationProvider Provider
        {
            get
            {
                if (_provider == null)
                    lock (_syncLock)
                        if (_provider == null)
                        {
                            WebPartsSection section = (WebPartsSection)WebConfigurationManager.GetSection("system.web/webParts");
                            ProviderSettings settings = section.Personalization.Providers[section.Personalization.DefaultProvider];
                            if (settings == null)
                                throw new ProviderException(String.Format("The personalization provider '{0}' is not configured.", section.Personalization.DefaultProvider));
                            _provider = (PersonalizationProvider)ProvidersHelper.InstantiateProvider(settings, typeof(PersonalizationProvider));
                        }
                return _provider;
            }
        }

        /// <summary>
        /// Whether the current user may change the page's web parts (asked once a request).
        /// </summary>
        public bool IsModifiable
        {
            get
            {
                if (_isModifiable == null)
                    _isModifiable = Provider.CanModifyPersonalization(_owner);
                return _isModifiable.Value;
            }
        }

        private string path
        {
            get { return _owner.Page.AppRelativeVirtualPath; }
        }

        /// <summary>
        /// Drops the page's saved personalization and requests the page again, which then shows
        /// its declared web parts.
        /// </summary>
        public void ResetPersonalizationState()
        {
            if (!IsModifiable)
                throw new InvalidOperationException("The current user may not change the page's personalization.");
            Provider.ResetPersonalizationData(_owner, path);
            _owner.Page.Response.Redirect(_owner.Page.Request.RawUrl);
        }

        internal string Load()
        {
            return Provider.LoadPersonalizationData(_owner, path);
        }

        internal void Save(string data)
        {
            Provider.SavePersonalizationData(_owner, path, data);
        }
    }

    /// <summary>
    /// The saved state of one web part.
    /// </summary>
    internal sealed class PartState
    {
        public readonly string ID;
        public string ZoneID;
        public WebPartZone Zone;
        public int ZoneIndex;
        public bool IsClosed;
        public bool IsStatic;
        public bool IsAuthorized = true;
        public string Source;
        public string ChildID;
        public string Title;
        public string AuthorizationFilter;
        public Dictionary<string, string> Properties = new Dictionary<string, string>();

        public PartState(string id)
        {
            ID = id;
        }

        public bool IsShown
        {
            get { return !IsClosed && IsAuthorized && Zone != null; }
        }

        /// <summary>
        /// Takes the saved zone (when it is on the page), index and closed flag.
        /// </summary>
        public void CopyPlacementFrom(PartState saved, WebPartZone zone)
        {
            if (zone != null)
                Zone = zone;
            ZoneIndex = saved.ZoneIndex;
            IsClosed = saved.IsClosed;
        }

        public static List<PartState> Parse(string data)
        {
            List<PartState> states = new List<PartState>();
            if (String.IsNullOrEmpty(data))
                return states;
            XmlDocument document = new XmlDocument();
            document.LoadXml(data);
            foreach (XmlElement element in document.DocumentElement.SelectNodes("part"))
            {
                PartState state = new PartState(element.GetAttribute("id"));
                state.ZoneID = attribute(element, "zone");
                state.ZoneIndex = Int32.Parse(element.GetAttribute("index"), CultureInfo.InvariantCulture);
                state.IsClosed = element.GetAttribute("closed") == "true";
                state.Source = attribute(element, "source");
                state.ChildID = attribute(element, "childId");
                state.Title = attribute(element, "title");
                state.AuthorizationFilter = attribute(element, "authorizationFilter");
                foreach (XmlElement property in element.SelectNodes("property"))
                    state.Properties[property.GetAttribute("name")] = property.InnerText;
                states.Add(state);
            }
            return states;
        }

        public static string Serialize(List<PartState> states)
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("webParts");
                foreach (PartState state in states)
                {
                    writer.WriteStartElement("part");
                    writer.WriteAttributeString("id", state.ID);
                    writeAttribute(writer, "zone", state.Zone != null ? state.Zone.ID : state.ZoneID);
                    writer.WriteAttributeString("index", state.ZoneIndex.ToString(CultureInfo.InvariantCulture));
                    if (state.IsClosed)
                        writer.WriteAttributeString("closed", "true");
                    writeAttribute(writer, "source", state.Source);
                    writeAttribute(writer, "childId", state.ChildID);
                    writeAttribute(writer, "title", state.Title);
                    writeAttribute(writer, "authorizationFilter", state.AuthorizationFilter);
                    foreach (KeyValuePair<string, string> property in state.Properties)
                    {
                        writer.WriteStartElement("property");
                        writer.WriteAttributeString("name", property.Key);
                        writer.WriteString(property.Value);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static string attribute(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : null;
        }

        private static void writeAttribute(XmlWriter writer, string name, string value)
        {
            if (value != null)
                writer.WriteAttributeString(name, value);
        }
    }

    /// <summary>
    /// Reads and writes the [Personalizable] properties of an object as invariant text.
    /// </summary>
    internal static class PersonalizableProperties
    {
        /// <summary>
        /// The public read/write properties marked [Personalizable(true)] whose type converts to
        /// and from text. Only that attribute is read, so other attributes of the properties
        /// are not made.
        /// </summary>
        private static IEnumerable<PropertyInfo> find(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;
                PersonalizableAttribute attribute = (PersonalizableAttribute)Attribute.GetCustomAttribute(property, typeof(PersonalizableAttribute), true);
                if (attribute == null || !attribute.IsPersonalizable)
                    continue;
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                if (converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
                    yield return property;
            }
        }

        public static Dictionary<string, string> Extract(object target)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (PropertyInfo property in find(target.GetType()))
            {
                object value = property.GetValue(target, null);
                if (value != null)
                    values[property.Name] = TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value);
            }
            return values;
        }

        /// <summary>
        /// Sets the saved values; one that no longer converts (the property's type changed) is
        /// left out.
        /// </summary>
        public static void Apply(object target, Dictionary<string, string> values)
        {
            foreach (PropertyInfo property in find(target.GetType()))
            {
                string text;
                if (!values.TryGetValue(property.Name, out text))
                    continue;
                object value;
                try
                {
                    value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text);
                }
                catch (Exception)
                {
                    // Type converters report bad text with Exception, FormatException or
                    // ArgumentException alike.
                    continue;
                }
                property.SetValue(target, value, null);
            }
        }
    }
}
