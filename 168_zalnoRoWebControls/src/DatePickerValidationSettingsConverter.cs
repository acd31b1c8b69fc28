/*
 * Converts DatePickerValidationSettings to and from one comma-separated string for the property
 * grid and markup, and to an InstanceDescriptor for designer code serialization. The string has
 * exactly three fields in order: EnableValidation through the bool converter, ValidationMessage as
 * is, and the Display enum name. ConvertFrom splits the string on the same separator and builds a
 * new settings object from the parts.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace zalnoRo.WebControls
{
    public class DatePickerValidationSettingsConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// The field count and separator are shared by ConvertTo and ConvertFrom; changing one side
        /// alone stops strings from round-tripping.
        /// </summary>
        private const int numberOfMembers = 3;
        private const string listSeparator = ",";

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            // InstanceDescriptor is reported as supported so the designer can serialize the
            // settings through their default constructor and properties.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A non-null value of any other type is rejected before any destination type is
            // considered.
            if (value != null && !(value is DatePickerValidationSettings))
            {
                throw new ArgumentException("Invalid DatePickerValidationSettings object.", "value");
            }
            
            if(destinationType == typeof(string))
            {
                if (value == null)
                {
                    return String.Empty;
                }
                DatePickerValidationSettings vs = (DatePickerValidationSettings)value;
                var memberValues = new string[DatePickerValidationSettingsConverter.numberOfMembers];
                TypeConverter boolConv = TypeDescriptor.GetConverter(typeof(bool));
                // Example: enabled, with message "Bad date" and Dynamic display, gives "True,Bad
                // date,Dynamic".
                memberValues[0] = boolConv.ConvertToString(context, culture, vs.EnableValidation);
                memberValues[1] = vs.ValidationMessage;
                memberValues[2] = vs.Display.ToString();
                return String.Join(DatePickerValidationSettingsConverter.listSeparator, memberValues);
            }

            if (destinationType == typeof(InstanceDescriptor) && value != null)
            {
                // With a null argument list and isComplete set to false, only the parameterless
                // constructor is described.
                return new InstanceDescriptor(typeof(DatePickerValidationSettings).GetConstructor(Type.EmptyTypes), null, false);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value and an empty string both produce default settings.
            if (value == null)
            {
                return new DatePickerValidationSettings();
            }

            if (value is string)
            {
                string s = (string)value;
                if (s.Length == 0)
                {
                    return new DatePickerValidationSettings();
                }

                // Splits on the comma alone, so a message that itself contains a comma yields more
                // than three parts and is rejected below.
                string[] memberValues = s.Split(new char[] { DatePickerValidationSettingsConverter.listSeparator[0] });

                if (memberValues.Length != DatePickerValidationSettingsConverter.numberOfMembers)
                {
                    throw new ArgumentException("Invalid DatePickerValidationSettings object.", "value");
                }

                TypeConverter boolConv = TypeDescriptor.GetConverter(typeof(bool));

                DatePickerValidationSettings vs = new DatePickerValidationSettings();
                // The bool converter throws on text that is not a recognised boolean, and
                // Enum.Parse here is case-sensitive and throws on an unknown display name.
                vs.EnableValidation = (bool)boolConv.ConvertFromString(context, culture, memberValues[0]);
                vs.ValidationMessage = memberValues[1];
                vs.Display = (ValidatorDisplay)Enum.Parse(typeof(ValidatorDisplay), memberValues[2]);

                return vs;
            }

            // Any other source type is handed to ExpandableObjectConverter.
            return base.ConvertFrom(context, culture, value);
        }
    }
}
