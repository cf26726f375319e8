/*
 * Holds first- and second-order sectional forces, either of which may be null, plus a call that
 * returns the governing one.
 */
namespace DaldaVo.Solver.Models.Results;
public interface ISecondOrderSectionalForceResults
{
    public SectionalForcesResults? FirstOrderResult { get; }
    public SectionalForcesResults? SecondOrderResult { get; }
    public SectionalForcesResults GetGoverningSectionalForcesResults();
}
