/*
 * Offers the designer four auto formats for DatePicker: one that removes the skin and one per
 * named skin. Their names go to DatePickerAutoFormat.Apply, which parses them as DatePickerSkin
 * members, so each must match exactly.
 */
using System.Web.UI.Design.WebControls;
using System.Web.UI.Design;

namespace zalnoRo.WebControls
{
    public class DatePickerDesigner : CompositeControlDesigner
    {
        public override DesignerAutoFormatCollection AutoFormats
        {
            get
            {
                DesignerAutoFormatCollection collection = new DesignerAutoFormatCollection();
                collection.Add(new DatePickerAutoFormat("Remove Formatting"));
                collection.Add(new DatePickerAutoFormat("Professional"));
                collection.Add(new DatePickerAutoFormat("Colorful"));
                collection.Add(new DatePickerAutoFormat("Green"));

                return collection;
            }
        }
    }
}
