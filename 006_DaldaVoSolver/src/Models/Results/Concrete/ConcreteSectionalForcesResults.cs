/*
 * Concrete sectional-force results that keep the force list typed as ConcreteSectionalForce. The
 * same sequence is passed to the base, where reactions are null-checked.
 */
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Results.Concrete
{
    public class ConcreteSectionalForcesResults : SectionalForcesResults
    {
        internal ConcreteSectionalForcesResults(IEnumerable<ConcreteSectionalForce> sectionalForces, IEnumerable<Reaction> reactions) : base(sectionalForces, reactions)
        {
            SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        }

        new public IEnumerable<ConcreteSectionalForce> SectionalForces { get; }
    }
}
