/*
 * Shows an enum value as text for bindings, using its DescriptionAttribute text when the member
 * has one and its name otherwise. Converting back always gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DaldaVo.DesktopUI.UIElements;

internal class EnumDisplayNameConverter : IValueConverter
{
    /// <summary>
    /// Without a DescriptionAttribute the member name is returned. Otherwise its Description is
    /// read.
    /// </summary>
    private string GetEnumDescription(Enum enumObj)
    {
        System.Reflection.FieldInfo? fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

        object[] attibArray = fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

        if (attibArray.Length == 0)
        {
            return enumObj.ToString();
        }
        else
        {
            // Only the first matching attribute is read; a null Description falls back to the
            // member name.
            System.ComponentModel.DescriptionAttribute? attrib = attibArray[0] as System.ComponentModel.DescriptionAttribute;

            return attrib?.Description ?? enumObj.ToString();
        }
    }

    object IValueConverter.Convert(
        object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A non-null value that is not an enum makes this cast throw InvalidCastException.
        Enum myEnum = (Enum)value;
        string description = GetEnumDescription(myEnum);

        return description;
    }

    object IValueConverter.ConvertBack(
        object value, Type targetType, object parameter, CultureInfo culture) => string.Empty;
}
