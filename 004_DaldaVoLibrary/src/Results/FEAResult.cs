/*
 * Holds the sectional forces and reactions from one analysis run. Both sequences are required and
 * stored as given, so a deferred query passed in is re-evaluated on every enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DaldaVo.Library.Results
{
  public class FEAResult
  {
    public FEAResult(IEnumerable<SectionalForceResult> sectionalForces, IEnumerable<Reaction> reactions)
    {
      SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
      Reactions = reactions ?? throw new ArgumentNullException(nameof(reactions));
    }

    public IEnumerable<SectionalForceResult> SectionalForces { get; }
    public IEnumerable<Reaction> Reactions { get; }
  }
}
