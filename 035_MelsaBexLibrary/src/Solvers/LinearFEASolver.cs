/*
 * Solves one static load case K u = f with the supports applied, and returns the displacements
 * together with the out-of-balance forces K·u − f. When an imperfection is given, its load vector
 * is added before the solve and its deformation vector is subtracted afterwards. The force vector
 * is computed before that subtraction and uses the unmodified stiffness matrix, so it covers every
 * degree of freedom.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using MelsaBex.Library.Models.Imperfections;
using System;
using System.Threading;

namespace MelsaBex.Library.Solvers
{
    internal class LinearFEASolver
    {
        internal static (FEAVector deformationVector, FEAVector forceVector) FindDeformation(FEAVector loadVector, BoundryConditions boundryConditions, FEAMatrix stiffnessMatrix, CancellationToken cancellationToken, Imperfection imperfection = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var solver = new LinearFEASolver(loadVector, boundryConditions, stiffnessMatrix, imperfection);
            return solver.Solve(cancellationToken);
        }

        private LinearFEASolver(FEAVector loadVector, BoundryConditions boundryConditions, FEAMatrix stiffnessMatrix, Imperfection imperfection)
        {
            BoundryConditions = boundryConditions ?? throw new ArgumentNullException(nameof(boundryConditions));
            LoadVector = loadVector ?? throw new ArgumentNullException(nameof(loadVector));
            StiffnessMatrix = stiffnessMatrix ?? throw new ArgumentNullException(nameof(stiffnessMatrix));
            Imperfection = imperfection;
        }

        private BoundryConditions BoundryConditions { get; }
        private FEAVector LoadVector { get; }
        private FEAMatrix StiffnessMatrix { get; }
        private Imperfection Imperfection { get; }

        private (FEAVector deformationVector, FEAVector forceVector) Solve(CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            FEAMatrix stiffnessMatrix = BoundryConditions.ApplyBoundryConditionsToStiffnessMatrix(StiffnessMatrix);
            FEAVector loadVector = LoadVector;

            // The local variable now holds the total load, and the force vector below is measured
            // against this total.
            if (Imperfection != null)
                loadVector += Imperfection.LoadVector;

            // Boundary conditions are applied to the load after the imperfection term is added, so
            // that term is constrained like any other load.
            FEAVector modifiedloadVector = BoundryConditions.ApplyBoundryConditionsToLoadVector(loadVector);

            cancellationToken.ThrowIfCancellationRequested();

            FEAVector deformationVector = stiffnessMatrix.Solve(modifiedloadVector);

            cancellationToken.ThrowIfCancellationRequested();

            FEAVector deformationVector2 = BoundryConditions.RemoveBoundryConditionsFromDeformationVector(deformationVector);
            // Uses StiffnessMatrix rather than the constrained copy, so the result is K·u − f over
            // the full set of degrees of freedom; PlasticFEASolver checks this vector against
            // plastic limits.
            FEAVector forceVector = StiffnessMatrix * deformationVector2 - loadVector;

            // Done after the force vector, so forces reflect the total deformation while the
            // returned deformation excludes the imperfection's own shape.
            if (Imperfection != null)
                deformationVector2 -= Imperfection.DeformationVector;

            return (deformationVector2, forceVector);
        }
    }
}
