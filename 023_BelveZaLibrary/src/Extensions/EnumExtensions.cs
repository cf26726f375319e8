/*
 * Returns an enum value's Description attribute text, falling back to its ToString name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace BelveZa.Library.Extensions
{
    public static class EnumExtensions
    {
        public static string DescriptionString(this Enum enumObj)
        {
            // Values with no single matching field, such as undefined numbers, give null here and
            // fall back to the name.
            var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            var attribArray = fieldInfo?.GetCustomAttribute<DescriptionAttribute>()?.Description;

            if (attribArray == null)
            {
                return enumObj.ToString();
            }

            return attribArray;
        }

    }
}
