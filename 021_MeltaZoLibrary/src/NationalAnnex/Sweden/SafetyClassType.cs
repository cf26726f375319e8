/*
 * Safety classes with display text; Unknown has no Description, so DescriptionString returns
 * "Unknown".
 */
using MeltaZo.Library.Enums;
using System.ComponentModel;

namespace MeltaZo.Library.NationalAnnex.Sweden
{
    public enum SafetyClassType
    {
        Unknown,
        [Description("Class 1")] Class1,
        [Description("Class 2")] Class2,
        [Description("Class 3")] Class3
    }
}
