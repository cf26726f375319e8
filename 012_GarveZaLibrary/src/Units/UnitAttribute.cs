/*
 * Tags a unit enum member with its label and its multiplier to SI; UnitExtension reads both by
 * reflection.
 */
using System;

namespace GarveZa.Library.Units
{
    internal class UnitAttribute : Attribute
    {
        internal UnitAttribute(string unitName, double conversion)
        {
            DisplayName = unitName;
            ConversionRatio = conversion;
        }

        internal string DisplayName { get; private set; }
        internal double ConversionRatio { get; private set; }
    }
}
