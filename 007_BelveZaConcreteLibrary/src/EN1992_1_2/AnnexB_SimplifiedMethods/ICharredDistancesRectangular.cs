/*
 * Charred depths az for a rectangular section, one for each face: left, right, top, bottom.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods
{
    public interface ICharredDistancesRectangular : ICharredDistances
    {
        double azLeft { get; }
        double azRight { get; }
        double azTop { get; }
        double azBottom { get; }
        
    }
}
