/*
 * Lists section shapes with fixed integer values; Unknown is zero, so it is the default.
 */
namespace BelveZa.Steel.Library.Enums;

public enum SectionType
{
    Unknown = 0,
    HSection = 1,
    USection = 2,
    RHS = 3,
    HSQSection = 4,
    MonoSymmetricHSection = 5
}
