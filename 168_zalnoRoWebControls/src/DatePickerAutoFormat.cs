/*
 * Applies a designer auto format to a DatePicker by name: "Remove Formatting" resets Skin to None,
 * and any other name is parsed as a DatePickerSkin member, throwing if none matches.
 */
using System;
using System.Web.UI.Design;
using System.Web.UI;

namespace zalnoRo.WebControls
{
    public class DatePickerAutoFormat : DesignerAutoFormat
    {
        public DatePickerAutoFormat(string name) 
            :base(name)
        {

        }

        public override void Apply(Control control)
        {
            DatePicker dp = control as DatePicker;

            if (Name == "Remove Formatting")
            {
                dp.Skin = DatePickerSkin.None;
                return;
            }

            dp.Skin = (DatePickerSkin)Enum.Parse(typeof(DatePickerSkin), Name);
        }
    }
}
