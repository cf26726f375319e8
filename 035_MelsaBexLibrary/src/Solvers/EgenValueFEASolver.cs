/*
 * Finds the critical load factor for linear buckling, that is the smallest positive λ with K x + λ
 * G x = 0, where K is the constrained flexural stiffness and G the constrained geometric
 * stiffness. The generalized problem is turned into a standard one using the Cholesky factor of K;
 * the largest eigenvalue μ gives λ = 1/μ, and its eigenvector is mapped back to a mode on the full
 * set of degrees of freedom. Cancellation is checked between each expensive step.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using System;
using System.Linq;
using System.Threading;

namespace MelsaBex.Library.Solvers
{
    internal class EgenValueFEASolver
    {
        internal static (double, FEAVector) FindEgenValues(BoundryConditions boundryConditions, FEAMatrix flexuralStiffnessMatrix, FEAMatrix geometricStiffnessMatrix, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var solver = new EgenValueFEASolver(boundryConditions, flexuralStiffnessMatrix, geometricStiffnessMatrix);
            return solver.Solve(cancellationToken);
        }

        private EgenValueFEASolver(BoundryConditions boundryConditions, FEAMatrix flexuralStiffnessMatrix, FEAMatrix geometricStiffnessMatrix)
        {
            BoundryConditions = boundryConditions ?? throw new ArgumentNullException(nameof(boundryConditions));
            FlexuralStiffnessMatrix = flexuralStiffnessMatrix ?? throw new ArgumentNullException(nameof(flexuralStiffnessMatrix));
            GeometricStiffnessMatrix = geometricStiffnessMatrix ?? throw new ArgumentNullException(nameof(geometricStiffnessMatrix));
        }

        private BoundryConditions BoundryConditions { get; }
        private FEAMatrix FlexuralStiffnessMatrix { get; }
        private FEAMatrix GeometricStiffnessMatrix { get; }


        private (double, FEAVector) Solve(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            FEAMatrix flexuralStiffnessMatrix = BoundryConditions.ApplyBoundryConditionsToStiffnessMatrix(FlexuralStiffnessMatrix);
            FEAMatrix geometricStiffnessMatrix = BoundryConditions.ApplyBoundryConditionsToGeometricStiffnessMatrix(GeometricStiffnessMatrix);

            cancellationToken.ThrowIfCancellationRequested();

            // K = L·Lᵀ, so the constrained stiffness matrix must be symmetric positive definite
            // for this factorization.
            Matrix<double> L = flexuralStiffnessMatrix.GetMatrix().Cholesky().Factor;

            cancellationToken.ThrowIfCancellationRequested();

            // A = (L⁻¹Gᵀ)ᵀ = G·L⁻ᵀ, and then C = −L⁻¹·G·L⁻ᵀ; with y = Lᵀx, C y = μ y is the same
            // as K x = −(1/μ) G x.
            Matrix<double> A = L.Solve(geometricStiffnessMatrix.GetMatrix().Transpose()).Transpose();
            Matrix<double> C = - L.Solve(A);

            cancellationToken.ThrowIfCancellationRequested();

            // Unknown lets Math.NET test symmetry itself; if rounding leaves C unsymmetric, the
            // decomposition can return complex values, and only their real parts are used below.
            var evd = C.Evd(Symmetricity.Unknown);

            cancellationToken.ThrowIfCancellationRequested();

            Vector<double> eigenValues = evd.EigenValues.Real();
            int criticalIndex = eigenValues.MaximumIndex();
            // The largest μ gives the smallest positive λ = 1/μ; for example, eigenvalues {0.5,
            // 0.1, −2} give index 0 and a critical moment of 2.
            double criticalMoment = 1.0 / eigenValues[criticalIndex];
            // The mode is the column of the largest eigenvalue used for the factor above.
            Vector<double> criticalEigenVector = evd.EigenVectors.Column(criticalIndex);
            // Undoes y = Lᵀx to recover the physical mode x.
            var criticalEigenVector2 = new FEAVector(L.Transpose().Solve(criticalEigenVector), flexuralStiffnessMatrix.DegreesOfFreedom);

            FEAVector deformationVector = BoundryConditions.RemoveBoundryConditionsFromDeformationVector(criticalEigenVector2);

            // A largest μ below zero means no positive eigenvalue, so no buckling under this load;
            // the result is a zero mode sized to the unconstrained degrees of freedom and an
            // infinite moment.
            if(criticalMoment < 0.0)
            {
                deformationVector = new FEAVector(Vector<double>.Build.Dense(FlexuralStiffnessMatrix.DegreesOfFreedom.Count), FlexuralStiffnessMatrix.DegreesOfFreedom);
                criticalMoment = double.PositiveInfinity;
            }

            return (criticalMoment, deformationVector);
        }
    }
}
