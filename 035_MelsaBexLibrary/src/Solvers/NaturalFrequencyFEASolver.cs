/*
 * Computes natural frequencies in cycles per unit time from the constrained stiffness and mass
 * matrices. Solving with the mass matrix against the stiffness matrix gives A, standing for M⁻¹K,
 * whose eigenvalues are the squared circular frequencies ω². Each eigenvalue becomes f = √|ω²| /
 * 2π, and the list comes back sorted ascending, with one entry per eigenvalue of A.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MelsaBex.Library.Solvers
{
    internal class NaturalFrequencyFEASolver
	{
		internal static IReadOnlyList<double> FindNaturalFrequencies(BoundryConditions boundryConditions, FEAMatrix flexuralStiffnessMatrix, FEAMatrix massMatrix, CancellationToken cancellationToken)
		{
            cancellationToken.ThrowIfCancellationRequested();

            var solver = new NaturalFrequencyFEASolver(boundryConditions, flexuralStiffnessMatrix, massMatrix);
            return solver.Solve(cancellationToken);
        }

        private NaturalFrequencyFEASolver(BoundryConditions boundryConditions, FEAMatrix flexuralStiffnessMatrix, FEAMatrix massMatrix)
        {
            BoundryConditions = boundryConditions ?? throw new ArgumentNullException(nameof(boundryConditions));
            FlexuralStiffnessMatrix = flexuralStiffnessMatrix ?? throw new ArgumentNullException(nameof(flexuralStiffnessMatrix));
            MassMatrix = massMatrix ?? throw new ArgumentNullException(nameof(massMatrix));
        }

        private BoundryConditions BoundryConditions { get; }
        private FEAMatrix FlexuralStiffnessMatrix { get; }
        private FEAMatrix MassMatrix { get; }

        private IReadOnlyList<double> Solve(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            FEAMatrix flexuralStiffnessMatrix = BoundryConditions.ApplyBoundryConditionsToStiffnessMatrix(FlexuralStiffnessMatrix);
            FEAMatrix massMatrix = BoundryConditions.ApplyBoundryConditionsToMassMatrix(MassMatrix);

            cancellationToken.ThrowIfCancellationRequested();

            // A is formed from the constrained mass matrix, so that matrix must be solvable
            // (non-singular).
            FEAMatrix A = massMatrix.Solve(flexuralStiffnessMatrix);

            cancellationToken.ThrowIfCancellationRequested();

            // The general decomposition can yield complex eigenvalues from rounding, so the loop
            // below works on their magnitude.
            Vector<System.Numerics.Complex> eigenValues = A.GetMatrix().Evd().EigenValues;

            cancellationToken.ThrowIfCancellationRequested();

            var eigenFrequencies = new List<double>();
            foreach (var eigenValue in eigenValues)
            {
                // Taking the magnitude keeps small negative or complex values from producing NaN;
                // for example an eigenvalue of 3947.84 gives ω ≈ 62.83 and f ≈ 10.0.
                var n = Math.Sqrt(eigenValue.Magnitude);
                eigenFrequencies.Add(n / 2.0 / Math.PI);
            }
            // Ascending order puts the fundamental frequency at index 0.
            eigenFrequencies.Sort();

            return eigenFrequencies.AsReadOnly();
        }
    }
}
