/*
 * Repeats the linear solve, each time replacing the boundary conditions with a set that adds the
 * next plastic condition chosen from the current forces, until those forces lie within the plastic
 * limits. Each step is a recursive call through FindLinearFEAResults with the same load and
 * stiffness, so cancellation is rechecked on every step and recursion depth grows by one per added
 * condition. The loop ends only when IsWithinPlasticLimit returns true.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using System;
using System.Threading;

namespace MelsaBex.Library.Solvers
{
    internal class PlasticFEASolver
    {
        internal static (FEAVector deformationVector, FEAVector forceVector) FindLinearFEAResults(FEAVector loadVector, BoundryConditions boundryConditions, FEAMatrix stiffnessMatrix, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var solver = new PlasticFEASolver(loadVector, boundryConditions, stiffnessMatrix);
            return solver.Solve(cancellationToken);
        }

        private PlasticFEASolver(FEAVector loadVector, BoundryConditions boundryConditions, FEAMatrix stiffnessMatrix)
        {
            BoundryConditions = boundryConditions ?? throw new ArgumentNullException(nameof(boundryConditions));
            LoadVector = loadVector ?? throw new ArgumentNullException(nameof(loadVector));
            StiffnessMatrix = stiffnessMatrix ?? throw new ArgumentNullException(nameof(stiffnessMatrix));
        }

        private BoundryConditions BoundryConditions { get; }
        private FEAVector LoadVector { get; }
        private FEAMatrix StiffnessMatrix { get; }

        private (FEAVector deformationVector, FEAVector forceVector) Solve(CancellationToken cancellationToken)
        {
            (FEAVector deformationVector, FEAVector forceVector) = LinearFEASolver.FindDeformation(LoadVector, BoundryConditions, StiffnessMatrix, cancellationToken);

            if (!BoundryConditions.IsWithinPlasticLimit(forceVector))
            {
                BoundryConditions newBoundryConditons = BoundryConditions.GetBoundryConditionsWithNextPlasticBoundryCondition(forceVector);
                // The new conditions come from the current force vector; the original
                // BoundryConditions object is left as it was and is not reused.
                return PlasticFEASolver.FindLinearFEAResults(LoadVector, newBoundryConditons, StiffnessMatrix, cancellationToken);
            }

            return (deformationVector, forceVector);
        }
    }
}
