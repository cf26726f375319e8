using System;
using System.ComponentModel;

namespace MiviZo.Steel.DesktopUI.Library.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the first custom attribute's Description, or the enum's name if the member has
        /// no attributes.
        /// </summary>
        public static string DescriptionString(this Enum enumObj)
        {
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                // This assumes the first attribute is a DescriptionAttribute; any other attribute
                // makes attrib null.
                var attrib = attribArray[0] as DescriptionAttribute;
                return attrib.Description;
            }
        }
    }
}
