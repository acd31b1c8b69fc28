using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.Caching;
using System.Xml;
using System.Xml.Serialization;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarianCore
{
    /// <summary>
    /// A custom field of the classified ads, as the root setup declares it: its name, the column
    /// of Classified it uses, its default values (';' between them: a list to choose from when
    /// there are several) and how searches compare it.
    /// </summary>
    public class ClassifiedCustomField
    {
        public const string ValuesSeparator = ";";

        public string Name { get; set; }

        /// <summary>
        /// Whether several of the default values can be chosen (check boxes, kept joined by ';').
        /// </summary>
        public bool IsMultipleSelect { get; set; }

        public string DefaultValues { get; set; }

        public CompareOperator Comparison { get; set; }

        public CustomField Field { get; set; }

        /// <summary>
        /// The key of the field: its CustomField value.
        /// </summary>
        [XmlIgnore, DataObjectField(true)]
        public int ClassifiedCustomFieldID
        {
            get { return (int)Field; }
        }

        /// <summary>
        /// The default values, split anew on each call.
        /// </summary>
        [XmlIgnore]
        public string[] DefaultValuesArray
        {
            get { return TextHelper.SplitString(DefaultValues, ValuesSeparator); }
        }

        [XmlIgnore]
        public bool IsStringType
        {
            get { return Field >= CustomField.Char1 && Field <= CustomField.Char5; }
        }

        [XmlIgnore]
        public bool IsDateTimeType
        {
            get { return Field == CustomField.Datetime1 || Field == CustomField.Datetime2; }
        }

        [XmlIgnore]
        public bool IsIntegerType
        {
            get { return Field == CustomField.Int1 || Field == CustomField.Int2; }
        }
    }

    /// <summary>
    /// The custom fields declared in an XML file (&lt;CustomFields&gt; holding a
    /// &lt;ClassifiedCustomField&gt; each), read once until the file changes.
    /// </summary>
    public sealed class ClassifiedCustomFieldManager
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(ClassifiedCustomField));
        private readonly string _xmlFilePath;

        private ClassifiedCustomFieldManager(string xmlFilePath)
        {
            _xmlFilePath = xmlFilePath;
        }

        /// <summary>
        /// A manager of the fields of the file (a physical path).
        /// </summary>
        public static ClassifiedCustomFieldManager Create(string xmlFilePath)
        {
            if (String.IsNullOrEmpty(xmlFilePath)) throw new ArgumentNullException("xmlFilePath", "xmlFilePath can't be null");
            return new ClassifiedCustomFieldManager(xmlFilePath);
        }

        public string XmlFilePath
        {
            get { return _xmlFilePath; }
        }

        /// <summary>
        /// The fields in the order of the file; none when there is no file.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public IList<ClassifiedCustomField> RetrieveAll()
        {
            string key = "ClassifiedCustomFieldManager:" + _xmlFilePath;
            var fields = HttpRuntime.Cache[key] as List<ClassifiedCustomField>;
            if (fields == null)
            {
                fields = load();
                HttpRuntime.Cache.Insert(key, fields, new CacheDependency(_xmlFilePath));
            }
            return fields.AsReadOnly();
        }

        /// <summary>
        /// The declared field that uses the column; null when there is none.
        /// </summary>
        public ClassifiedCustomField RetrieveCached(CustomField field)
        {
            foreach (ClassifiedCustomField customField in RetrieveAll())
            {
                if (customField.Field == field) return customField;
            }
            return null;
        }

        /// <summary>
        /// The SQL that follows the field's column in a search for the value: "LIKE '%value%'"
        /// for Like; for the others the operator and the value as a number (number fields) or a
        /// quoted date (date fields, a whole day for EqualTo) or text.
        /// </summary>
        public string GetDBComparisonString(ClassifiedCustomField customField, string value)
        {
            if (customField == null) throw new ArgumentNullException("customField", "customField can't be null");
            if (value == null) throw new ArgumentNullException("value", "value can't be null");

            int number;
            DateTime date = DateTime.MinValue;
            bool isDate = customField.IsDateTimeType && DateTime.TryParse(value, out date);
            string dayStart = quote(date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            string dayEnd = quote(date.Date.ToString("yyyy-MM-dd 23:59:59", CultureInfo.InvariantCulture));
            string literal = customField.IsIntegerType && Int32.TryParse(value, out number) ? number.ToString(CultureInfo.InvariantCulture) : quote(value);

            switch (customField.Comparison)
            {
                case CompareOperator.Like:
                    return "LIKE " + quote("%" + value + "%");
                case CompareOperator.GreaterThanOrEqualTo:
                    return ">= " + (isDate ? dayStart : literal);
                case CompareOperator.LessThanOrEqualTo:
                    return "<= " + (isDate ? dayEnd : literal);
                default:
                    return isDate ? "BETWEEN " + dayStart + " AND " + dayEnd : "= " + literal;
            }
        }

        private static string quote(string text)
        {
            return "'" + text.Replace("'", "''") + "'";
        }

        private List<ClassifiedCustomField> load()
        {
            var fields = new List<ClassifiedCustomField>();
            if (!File.Exists(_xmlFilePath))
                return fields;
            XmlDocument document = new XmlDocument();
            document.Load(_xmlFilePath);
            foreach (XmlNode node in document.DocumentElement.SelectNodes("ClassifiedCustomField"))
            {
                using (XmlNodeReader reader = new XmlNodeReader(node))
                {
                    fields.Add((ClassifiedCustomField)_serializer.Deserialize(reader));
                }
            }
            return fields;
        }
    }
}
