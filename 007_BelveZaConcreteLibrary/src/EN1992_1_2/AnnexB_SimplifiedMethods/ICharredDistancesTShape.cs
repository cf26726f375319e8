/*
 * Charred depths az for a T-shaped section, given separately for the flange bottom, sides and top,
 * and the web bottom and sides.
 */
namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods
{
    public interface ICharredDistancesTShape : ICharredDistances
    {
        double azFlangeBottom { get; }
        double azFlangeSides { get; }
        double azFlangeTop { get; }
        double azWebBottom { get; }
        double azWebSides { get; }
        
    }
}
