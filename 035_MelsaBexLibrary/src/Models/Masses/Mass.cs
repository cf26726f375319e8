/*
 * Base class for masses, each of which supplies its own mass matrix for the global degrees of
 * freedom.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Masses;

public abstract class Mass
{
    internal abstract FEAMatrix GetGlobalMassMatrix(DegreeOfFreedomCollection globalDegreesOfFreedom);
}
