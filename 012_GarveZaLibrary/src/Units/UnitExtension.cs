using System;
using System.Linq;
using System.Reflection;

namespace GarveZa.Library.Units
{
    /// <summary>
    /// Extension class for get units name and conversionRatio of enum type
    /// </summary>
    public static class UnitExtension
    {
        /// <summary>
        /// Get the display name of this units name. Attribute have to be of type Units.Unit
        /// </summary>
        public static string GetUnitDisplayName(this Enum enumType)
        {
            // For a value with no named member, GetMember returns nothing and First throws. A
            // member without a Unit attribute throws a NullReferenceException on DisplayName.
            return enumType.GetType()
                .GetMember(enumType.ToString())
                .First()
                .GetCustomAttribute<UnitAttribute>().DisplayName;
        }

        /// <summary>
        /// Get the conversionRatio of this units name. Attribute have to be of type Units.Unit
        /// </summary>
        public static double GetUnitConvertionRatio(this Enum enumType)
        {
            // Same lookup and failure cases as GetUnitDisplayName. UnitConverter's constructor
            // relies on them to reject enums it cannot use.
            return enumType.GetType()
                .GetMember(enumType.ToString())
                .First()
                .GetCustomAttribute<UnitAttribute>().ConversionRatio;
        }
    }
}
