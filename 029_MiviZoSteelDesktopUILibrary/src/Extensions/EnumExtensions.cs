using System;
using System.ComponentModel;

namespace MiviZo.Steel.DesktopUI.Library.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the member's DescriptionAttribute text, or the enum's name if the member has
        /// none.
        /// </summary>
        public static string DescriptionString(this Enum enumObj)
        {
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
