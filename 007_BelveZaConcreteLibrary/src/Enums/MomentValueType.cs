/*
 * Sign of a moment value, positive or negative; Unknown default.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum MomentValueType
    {
        Unknown,
        Positive,
        Negative,
    }
}
