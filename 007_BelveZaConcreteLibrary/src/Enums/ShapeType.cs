/*
 * Role of a shape: concrete, hole, longitudinal or shear reinforcement.
 */
namespace BelveZa.Concrete.Library.Enums
{
    public enum ShapeType
    {
        Unknown,
        Concrete,
        Hole,
        LongitudinalReinforcement,
        ShearReinforcement
    }
}
