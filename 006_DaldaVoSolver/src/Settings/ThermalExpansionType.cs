/*
 * Thermal expansion options with explicit values, so None is zero and is the enum's default.
 */
namespace DaldaVo.Solver.Settings;
public enum ThermalExpansionType
{
    None = 0,
    AccEN1992_1_2_2023 = 1,
    AccBEF = 2,
}
