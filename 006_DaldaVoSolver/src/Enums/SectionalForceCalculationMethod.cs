/*
 * First-order or second-order sectional forces; FirstOrder is the default value.
 */
namespace DaldaVo.Solver.Enums
{
    public enum SectionalForceCalculationMethod
    {
        FirstOrder,
        SecondOrder
    }
}
