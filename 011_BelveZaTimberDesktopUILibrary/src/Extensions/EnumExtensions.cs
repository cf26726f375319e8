/*
 * Turns an enum value into display text by reflection. It looks up the field whose name matches
 * the value and returns the text of its first Description attribute, ignoring inherited
 * attributes.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace BelveZa.Timber.DesktopUI.Library.Extensions
{
    public static class EnumExtensions
    {
        //https://stackoverflow.com/questions/9578166/best-way-to-get-description-off-enum-value
        public static string DescriptionString(this Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            object[] attribArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member with no description attribute is shown by its name.
            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute? attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }
    }
}
