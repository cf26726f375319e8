/*
 * Chooses how az is found: Eq. B.12 for beams, B.13 for columns.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum AnnexB_azMethod
    {
        EqB12_Beam,
        EqB13_Column,
    }
}
