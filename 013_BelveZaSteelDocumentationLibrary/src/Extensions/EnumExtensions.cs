using System.ComponentModel;
using System.Reflection;

namespace BelveZa.Steel.Documentation.Library.Extensions;

/// <summary>
/// Extension methods for enum made available for outside collaborators
/// </summary>
public static class EnumExtensions
{
    /// <summary>
    /// Gets the (description) string for the provided enum type
    /// </summary>
    /// <param name="enumObj"></param>
    /// <returns></returns>
    public static string DescriptionString(this Enum enumObj){
        // Looks up the enum member by name so its DescriptionAttribute can be read. Inherited
        // attributes are not checked.
        var genericEnumType = enumObj.GetType();
        MemberInfo[] memberInfo = genericEnumType.GetMember(enumObj.ToString());
        var _Attribs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
        // With no DescriptionAttribute, the member's name is returned instead.
        if (_Attribs.Length == 0)
        {
            return enumObj.ToString();
        }

        // Only the first DescriptionAttribute is used.
        DescriptionAttribute descAttrib = (DescriptionAttribute)_Attribs[0];
        return descAttrib.Description;
    }
}
