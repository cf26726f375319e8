/*
 * Reinforcing steel classes A, B and C, with Description display names; Unknown is the zero
 * default.
 */
using System.ComponentModel;

namespace BelveZa.Concrete.Library.Enums
{
    public enum ReinforcingSteelClass
    {
        Unknown,
        [Description("Class A")]
        ClassA,
        [Description("Class B")]
        ClassB,
        [Description("Class C")]
        ClassC
    }
}
