/*
 * Concrete buckling approach: general method or nominal stiffness; GeneralMethod is the default.
 */
namespace DaldaVo.Solver.Enums
{
    public enum ConcreteBucklingMethod
    {
        GeneralMethod,
        NominalStiffness
    }
}
