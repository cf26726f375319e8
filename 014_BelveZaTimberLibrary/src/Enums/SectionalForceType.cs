/*
 * Kinds of sectional force analysis; None is zero and so the default.
 */
namespace BelveZa.Timber.Library.Enums
{
    public enum SectionalForceType
    {
        None,
        FirstOrder,
        SecondOrder
    }

}
