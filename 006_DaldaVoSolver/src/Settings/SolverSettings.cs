/*
 * Holds solver options as mutable static fields, so any change applies to every later calculation
 * in the process.
 */
namespace DaldaVo.Solver.Settings;

public static class SolverSettings
{
    public static ThermalExpansionType ThermalExpansionType = ThermalExpansionType.AccBEF;
    public static int NumberOfElements = 8;
    public static bool IncludePreFire = true;
    public static StiffnessCalculationType StiffnessCalculationType = StiffnessCalculationType.BiaxialOrUniaxial;
    public static bool IncludeShringkage = true;
    public static bool IncludeImperfectionInDirectionOfLoad = false;
}
