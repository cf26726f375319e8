/*
 * Reads an enum member's DescriptionAttribute through reflection to get display text.
 */
using System;
using System.ComponentModel;

namespace MelsaBex.Library.Models.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Falls back to the name when a member has no DescriptionAttribute.
        /// </summary>
        public static string DescriptionString(this Enum enumObj)
        {
            // For a value with no single named member, such as an undefined number, ToString gives
            // no field name, GetField returns null and the next line throws.
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                var attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }
    }
}
