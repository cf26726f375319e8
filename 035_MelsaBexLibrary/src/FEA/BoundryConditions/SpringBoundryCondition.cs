/*
 * Pairs one degree of freedom with a spring stiffness; BoundryConditions adds Stiffness to that
 * degree's diagonal entry before reducing the stiffness matrix.
 */
using System;

namespace MelsaBex.Library.FEA.BoundryConditions
{
    /// <summary>
    /// Spring boundry condition for a degreee of freedom.
    /// </summary>
    internal class SpringBoundryCondition
    {
        internal SpringBoundryCondition(DegreeOfFreedom degreeOfFreedom, double stiffness)
        {
            // A null degree of freedom throws; the stiffness is stored unchecked.
            DegreeOfFreedom = degreeOfFreedom ?? throw new ArgumentNullException(nameof(degreeOfFreedom));
            Stiffness = stiffness;
        }

        internal DegreeOfFreedom DegreeOfFreedom { get; }
        internal double Stiffness { get; }
    }
}
