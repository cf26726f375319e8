/*
 * Pairs a load case with a factor and a long-term factor, visible only inside the solver assembly.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.LoadCases;

namespace DaldaVo.Solver.Models.LoadCombinations;
internal interface ILongTermLoadCaseWithFactor
{
    public LoadCase LoadCase { get; }
    public double Factor { get; }
    public double GetLongTermFactor();
}
