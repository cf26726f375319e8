/*
 * Turns an enum value into display text: the Description of a DescriptionAttribute on the matching
 * enum field, or the member name when there is none. Convert casts the incoming value to Enum and
 * passes it to GetEnumDescription, while ConvertBack returns an empty string whatever it is given.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;

namespace BelveZa.Concrete.DesktopUI.Library.UIAddon
{
    public class EnumDisplayNameConverter : IValueConverter
    {
        /// <summary>
        /// Uses the Description of the field's description attribute, or the member name when the field
        /// has no description attribute.
        /// </summary>
        private string GetEnumDescription(Enum enumObj)
        {
            // The field is found by the value's name from ToString, so the attribute is read from
            // the declared member that has that name.
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            // Passing false for inherit means only attributes declared on this field count, and
            // only the first match is used.
            object[] attribArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute attrib = (DescriptionAttribute)attribArray[0];
                return attrib.Description;
            }
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Enum myEnum = (Enum)value;
            return GetEnumDescription(myEnum);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
