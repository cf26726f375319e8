/*
 * A linear static solver that applies boundary conditions to one stiffness matrix once and reuses
 * it for repeated solves, optionally adding an imperfection. The factory first solves with the
 * flexural stiffness matrix through LinearFEASolver and stores that as the first-order result.
 * Later FindDeformation calls solve against the separate stiffness matrix passed in.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using MelsaBex.Library.Models.Imperfections;
using System;
using System.Threading;
namespace MelsaBex.Library.Solvers;
internal class StaticCoreLinearFEASolver
{
    internal static StaticCoreLinearFEASolver GetStaticCoreFEASolver(
            FEAVector loadVector,
            BoundryConditions boundryConditions,
            FEAMatrix flexuralStiffnessMatrix,
            FEAMatrix stiffnessMatrix,
            CancellationToken cancellationToken)
    {
        var (firstOrderDeformationResult, firstOrderReactionResult) = LinearFEASolver.FindDeformation(
            loadVector: loadVector,
            boundryConditions: boundryConditions,
            stiffnessMatrix: flexuralStiffnessMatrix,
            cancellationToken: cancellationToken);

        return new StaticCoreLinearFEASolver(loadVector: loadVector, boundryConditions: boundryConditions,
            stiffnessMatrix: stiffnessMatrix, firstOrderDeformationVector: firstOrderDeformationResult,
            firstOrderReactionVector: firstOrderReactionResult);
    }

    private StaticCoreLinearFEASolver(FEAVector loadVector, BoundryConditions boundryConditions, FEAMatrix stiffnessMatrix,
        FEAVector firstOrderDeformationVector, FEAVector firstOrderReactionVector)
    {
        BoundryConditions = boundryConditions ?? throw new ArgumentNullException(nameof(boundryConditions));
        LoadVector = loadVector ?? throw new ArgumentNullException(nameof(loadVector));
        StiffnessMatrix = stiffnessMatrix ?? throw new ArgumentNullException(nameof(stiffnessMatrix));
        // Boundary conditions are applied to the stiffness matrix only once, here, and every Solve
        // call reuses the modified matrix.
        ModifiedFlexuralStiffnessMatrix = BoundryConditions.ApplyBoundryConditionsToStiffnessMatrix(StiffnessMatrix);
        FirstOrderDeflectionResult = firstOrderDeformationVector ?? throw new ArgumentNullException(nameof(firstOrderDeformationVector));
        FirstOrderReactionResult = firstOrderReactionVector ?? throw new ArgumentNullException(nameof(firstOrderReactionVector));
    }

    private FEAVector FirstOrderDeflectionResult { get; }
    private FEAVector FirstOrderReactionResult { get; }
    private BoundryConditions BoundryConditions { get; }
    private FEAVector LoadVector { get; }
    private FEAMatrix StiffnessMatrix { get; }
    private FEAMatrix ModifiedFlexuralStiffnessMatrix { get; }

    internal (FEAVector, FEAVector) FindDeformation(CancellationToken cancellationToken, Imperfection imperfection = null)
    {
        cancellationToken.ThrowIfCancellationRequested();

        return Solve(imperfection, cancellationToken);
    }

    /// <summary>
    /// Returns the displacements and reactions the factory computed with the flexural stiffness
    /// matrix.
    /// </summary>
    internal (FEAVector, FEAVector) GetFirstOrderResult()
    {
        if (FirstOrderDeflectionResult is null || FirstOrderReactionResult is null) throw new InvalidOperationException("First order results are not available. Call FindDeformation first.");
        return (FirstOrderDeflectionResult, FirstOrderReactionResult);
    }

    /// <summary>
    /// Cancellation is checked before the boundary-condition step, before the solve, and before
    /// expanding the result back to full size.
    /// </summary>
    private (FEAVector, FEAVector) Solve(Imperfection imperfections, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var loadVector = LoadVector;
        // The imperfection's load vector is added before boundary conditions are applied. The
        // combined vector is also used for the reactions below.
        if (imperfections is not null) loadVector += imperfections.LoadVector;
        var modifedLoadVector = BoundryConditions.ApplyBoundryConditionsToLoadVector(loadVector: loadVector);
        cancellationToken.ThrowIfCancellationRequested();
        var deflectionModifedVector = ModifiedFlexuralStiffnessMatrix.Solve(modifedLoadVector);
        cancellationToken.ThrowIfCancellationRequested();
        var deformationVector = BoundryConditions.RemoveBoundryConditionsFromDeformationVector(reducedDeformationVector: deflectionModifedVector);
        // Reactions are the full stiffness times the full displacement minus the applied load.
        // They are computed before the imperfection deformation is subtracted, so they use the
        // displacement actually solved for.
        var reactionVector = StiffnessMatrix * deformationVector - loadVector;
        // The imperfection's deformation vector is subtracted only from the returned deformation.
        if (imperfections is not null) deformationVector -= imperfections.DeformationVector;
        return (deformationVector, reactionVector);
    }
}
