using System;
using System.ComponentModel;
using System.Reflection;

namespace MediaLibrarianCore.Helpers
{
    /// <summary>
    /// Enum helpers of the portal.
    /// </summary>
    public static partial class EnumHelper
    {
        /// <summary>
        /// The text of an enum value: the translation of its LocalizedDescription key (group
        /// "Enums"), else its description, else its name.
        /// </summary>
        public static string GetDescription(object enumValue)
        {
            if (enumValue == null) throw new ArgumentNullException("enumValue", "enumValue can't be null");
            string name = enumValue.ToString();
            FieldInfo field = enumValue.GetType().GetField(name);
            if (field == null)
                return name;
            var localized = Attribute.GetCustomAttribute(field, typeof(LocalizedDescriptionAttribute)) as LocalizedDescriptionAttribute;
            if (localized != null)
                return TH.TranslateOrDefault("Enums", localized.ResourceKey, localized.Description);
            var description = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return description != null ? description.Description : name;
        }

        /// <summary>
        /// The first day of the period that ends today.
        /// </summary>
        public static DateTime GetDateBasedOnTimePeriod(ContextTimePeriod timePeriod)
        {
            switch (timePeriod)
            {
                case ContextTimePeriod.AllTime:
                    return DateTime.MinValue;
                case ContextTimePeriod.THIS_YEAR:
                    return new DateTime(DateTime.Today.Year, 1, 1);
                default:
                    return DateTime.Today.AddDays(1 - (int)timePeriod);
            }
        }
    }
}
