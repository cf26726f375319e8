using System;
using System.ComponentModel;
using System.Reflection;

namespace BelveZa.Timber.Library.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the text of the first attribute on the enum field, or the member name when the
        /// field has no attributes.
        /// </summary>
        public static string DescriptionString(this Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            object[] attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                // Only the first attribute is read. If it is not a DescriptionAttribute the cast
                // yields null and the next line throws.
                DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }
    }
}
