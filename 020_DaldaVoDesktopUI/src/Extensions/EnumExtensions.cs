/*
 * Returns an enum value's Description attribute text, or its plain name when the field, the
 * attribute or the description is missing.
 */
using System;

namespace DaldaVo.DesktopUI.Extensions;
public static class EnumExtensions
{
    public static string DescriptionString(this Enum enumObj)
    {
        var fieldInfo = enumObj.GetType().GetField($"{enumObj}");

        var attribObjs = fieldInfo?.GetCustomAttributes(false);
        if (attribObjs is null || attribObjs.Length == 0)
        {
            return enumObj.ToString();
        }
        // Only the first custom attribute is tried.
        var attrib = attribObjs[0] as System.ComponentModel.DescriptionAttribute;
        return attrib?.Description ?? enumObj.ToString();
    }
}
