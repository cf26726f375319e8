using System;
using System.ComponentModel;
using System.Reflection;

namespace BelveZa.Timber.Library.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the text of the description attribute on the enum field, or the member name when
        /// the field has none.
        /// </summary>
        public static string DescriptionString(this Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }
    }
}
