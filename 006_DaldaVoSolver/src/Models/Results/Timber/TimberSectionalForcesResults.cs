/*
 * Timber sectional-force results that keep the force list typed as TimberSectionalForce. The same
 * sequence reaches the base, which checks the reactions.
 */
using System;
using System.Collections.Generic;

namespace DaldaVo.Solver.Models.Results.Timber
{
    public class TimberSectionalForcesResults : SectionalForcesResults
    {
        internal TimberSectionalForcesResults(IEnumerable<TimberSectionalForce> sectionalForces, IEnumerable<Reaction> reactions) : base(sectionalForces, reactions)
        {
            SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
        }

        new public IEnumerable<TimberSectionalForce> SectionalForces { get; }
    }
}
