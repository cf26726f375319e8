/*
 * Returns a display label for an enum value: the text of its DescriptionAttribute if one is its
 * field's first attribute, otherwise the value's name.
 */
using System;

namespace BelveZa.Concrete.DesktopUI.Library.Extensions;

public static class EnumExtensions
{
    public static string DescriptionString(this Enum enumObj)
    {
        var tyype = enumObj.GetType();
        // Combined flag values or undefined numbers have no matching field, so fieldInfo is null
        // and the name is returned.
        var fieldInfo = tyype.GetField(enumObj.ToString());

        object[] attribs = fieldInfo?.GetCustomAttributes(false);

        if (attribs == null || attribs.Length == 0)
        {
            return enumObj.ToString();
        }

        // Only the first attribute is checked; if it is another attribute type, the name is
        // returned.
        var attribute = attribs[0] as System.ComponentModel.DescriptionAttribute;
        return attribute?.Description ?? enumObj.ToString();
    }
}
