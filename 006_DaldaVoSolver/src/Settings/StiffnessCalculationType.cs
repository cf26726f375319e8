/*
 * Stiffness calculation choices: uniaxial, biaxial, or the combined biaxial-or-uniaxial option.
 */
namespace DaldaVo.Solver.Settings;
public enum StiffnessCalculationType
{
    Uniaxial,
    Biaxial,
    BiaxialOrUniaxial,
}
