/*
 * Holds an assembled model and runs its analyses: first-order solves, first-order solves with an
 * imperfection, eigenvalue buckling, natural frequencies and second-order solves. The flexural
 * stiffness matrix and the boundary conditions depend only on the model, so each is built on first
 * use and reused by every later call on the same instance. Geometric stiffness and mass matrices
 * depend on the inputs of each call and are rebuilt every time. Every system matrix is assembled
 * through SystemMatrixBuilder over the same global degree-of-freedom collection. The result
 * builders package the outcome of each analysis.
 */
using MelsaBex.Library.FEA;
using MelsaBex.Library.FEA.BoundryConditions;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Masses;
using MelsaBex.Library.Models.Results;
using MelsaBex.Library.Models.Supports;
using MelsaBex.Library.Models.Imperfections;
using MelsaBex.Library.Solvers;

namespace MelsaBex.Library.Models
{
    public class FEAModel
    {
        /// <summary>
        /// Null until GetFlexuralStiffnessMatrix first runs, and reused after that.
        /// </summary>
        private FEAMatrix? _flexuralStiffnessMatrix;
        /// <summary>
        /// Null until GetBoundryConditions first runs, and reused after that.
        /// </summary>
        private BoundryConditions? _boundryConditions;

        internal FEAModel(IEnumerable<Node> nodes, IEnumerable<Element> elements, IEnumerable<NodalSupport> nodalSupports, DegreeOfFreedomCollection degreesOfFreedom)
        {
            // The input sequences are copied, so later changes to the caller's collections do not
            // reach the model.
            Nodes = nodes.ToList().AsReadOnly();
            Elements = elements.ToList().AsReadOnly();
            NodalSupports = nodalSupports.ToList().AsReadOnly();
            DegreesOfFreedom = degreesOfFreedom;
        }

        public IReadOnlyList<Node> Nodes { get; }
        public IReadOnlyList<Element> Elements { get; }
        public IReadOnlyList<NodalSupport> NodalSupports { get; }
        internal DegreeOfFreedomCollection DegreesOfFreedom { get; }

        public FEAResult SolveFirstOrder(LoadCollection loads, CancellationToken cancellationToken = default)
        {
            // Cancellation is checked between stages, so a cancelled token stops the call before
            // the next matrix build or solve starts; the solver also receives the token.
            cancellationToken.ThrowIfCancellationRequested();

            var flexuralStiffnessMatrix = GetFlexuralStiffnessMatrix();

            cancellationToken.ThrowIfCancellationRequested();

            var boundryConditions = GetBoundryConditions();

            cancellationToken.ThrowIfCancellationRequested();

            var loadVector = loads.GetLoadVector();

            cancellationToken.ThrowIfCancellationRequested();

            var (deformationVector, reactionVector) = PlasticFEASolver.FindLinearFEAResults(loadVector, boundryConditions, flexuralStiffnessMatrix, cancellationToken);

            return FEAResultBuilder.NewBuilder()
                .WithFirstOrderDeformationVector(deformationVector)
                .WithReactionVector(reactionVector)
                .WithLoads(loads)
                .WithSupports(NodalSupports)
                .WithElements(Elements)
                .Build();
        }

        /// <summary>
        /// The critical load factor is relative to the given loads and section forces, since the
        /// geometric stiffness is built from them.
        /// </summary>
        /// <summary>
        /// First-order solve in which the imperfection acts through its equivalent load -Kg·d0,
        /// with Kg from the first-order forces; the second-order solve uses the same load.
        /// </summary>
        public FEAResult SolveFirstOrder(LoadCollection loads, CancellationToken cancellationToken, Imperfection? imperfection)
        {
            // Without an imperfection this behaves exactly like the plain overload.
            if (imperfection is null) return SolveFirstOrder(loads, cancellationToken);

            // The first solve only supplies element forces; its ElementResults serve as the
            // non-linear settings from which the geometric stiffness is built.
            var firstOrderResult = SolveFirstOrder(loads, cancellationToken);
            var loadVector = loads.GetLoadVector() - GetGeometricStiffnessMatrix(firstOrderResult.ElementResults, loads) * imperfection.DeformationVector;

            // The second solve uses the flexural stiffness alone, and the result records its
            // deformation as first-order.
            var (deformationVector, reactionVector) = PlasticFEASolver.FindLinearFEAResults(loadVector, GetBoundryConditions(), GetFlexuralStiffnessMatrix(), cancellationToken);

            return FEAResultBuilder.NewBuilder()
                .WithFirstOrderDeformationVector(deformationVector)
                .WithReactionVector(reactionVector)
                .WithLoads(loads)
                .WithSupports(NodalSupports)
                .WithElements(Elements)
                .Build();
        }

        /// <summary>
        /// Section forces come from the caller rather than from a solve, and an element with no
        /// setting in the list adds no geometric stiffness.
        /// </summary>
        public CriticalLoadResult SolveEgenvalues(IEnumerable<IElementNonLinearSettings> elementNonLinearSettings, LoadCollection loads, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var boundryConditions = GetBoundryConditions();

            cancellationToken.ThrowIfCancellationRequested();

            var flexuralStiffnessMatrix = GetFlexuralStiffnessMatrix();

            cancellationToken.ThrowIfCancellationRequested();

            var geometricStiffnessMatrix = GetGeometricStiffnessMatrix(elementNonLinearSettings, loads);

            cancellationToken.ThrowIfCancellationRequested();

            var (criticalLoad, criticalShape) = EgenValueFEASolver.FindEgenValues(boundryConditions, flexuralStiffnessMatrix, geometricStiffnessMatrix, cancellationToken);

            return CriticalLoadResultBuilder.NewBuilder()
                .WithElements(Elements)
                .WithDeformationShapeVector(criticalShape)
                .withCriticalLoadFactor(criticalLoad)
                .Build();
        }

        /// <summary>
        /// Uses the cached stiffness and boundary conditions with a mass matrix built from the
        /// given masses, and returns whatever frequencies the solver finds.
        /// </summary>
        public IReadOnlyList<double> SolveNaturalFrequency(IEnumerable<Mass> masses, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var boundryConditions = GetBoundryConditions();
            var flexuralStiffnessMatrix = GetFlexuralStiffnessMatrix();
            var massMatrix = GetMassMatrix(masses);

            return NaturalFrequencyFEASolver.FindNaturalFrequencies(boundryConditions, flexuralStiffnessMatrix, massMatrix, cancellationToken);
        }

        public SecondOrderFEAResult SolveSecondOrder(LoadCollection loads, CancellationToken cancellationToken = default, Imperfection? imperfection = null)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var globalFlexuralStiffnessMatrix = GetFlexuralStiffnessMatrix();
            var boundryConditions = GetBoundryConditions();
            var loadVector = loads.GetLoadVector();

            cancellationToken.ThrowIfCancellationRequested();

            // This first-order solve receives no imperfection; the imperfection only enters the
            // second-order solve further down.
            var (firstOrderDeformationVector, reactionVector) = LinearFEASolver.FindDeformation(loadVector, boundryConditions, globalFlexuralStiffnessMatrix, cancellationToken, null);

            var firstOrderResult = FEAResultBuilder.NewBuilder()
                .WithFirstOrderDeformationVector(firstOrderDeformationVector)
                .WithReactionVector(reactionVector)
                .WithLoads(loads)
                .WithElements(Elements)
                .WithSupports(NodalSupports)
                .Build();

            // create geometric stiffness
            var globalGeometricStiffnessMatrix = GetGeometricStiffnessMatrix(firstOrderResult.ElementResults, loads);

            // The critical load factor is computed from the first-order forces, and it decides
            // below whether a second-order solve is attempted.
            var (criticalLoad, criticalShape) = EgenValueFEASolver.FindEgenValues(boundryConditions, globalFlexuralStiffnessMatrix, globalGeometricStiffnessMatrix, cancellationToken);
            var criticalLoadResult = CriticalLoadResultBuilder.NewBuilder()
                .WithElements(Elements)
                .WithDeformationShapeVector(criticalShape)
                .withCriticalLoadFactor(criticalLoad)
                .Build();

            // Stays null when the critical factor is 1 or less. For example, 0.8 skips the
            // second-order solve and 2.5 performs it, so a SecondOrderFEAResult may carry no
            // second-order result.
            FEAResult? secondOrderResult = null;
            // solve the 2nd order deformation
            if (criticalLoad > 1)
            {
                // Second-order stiffness is flexural plus geometric stiffness. reactionVector is
                // overwritten, so the second-order result carries the new reactions while
                // firstOrderResult keeps the first-order ones.
                var stiffnessMatrix = globalFlexuralStiffnessMatrix + globalGeometricStiffnessMatrix;
                (var secondOrderDeformationVector, reactionVector) = LinearFEASolver.FindDeformation(loadVector, boundryConditions, stiffnessMatrix, cancellationToken, imperfection);

                secondOrderResult = FEAResultBuilder.NewBuilder()
                .WithFirstOrderDeformationVector(firstOrderDeformationVector)
                .WithSecondOrderDeformationVector(secondOrderDeformationVector)
                .WithReactionVector(reactionVector)
                .WithLoads(loads)
                .WithElements(Elements)
                .WithSupports(NodalSupports)
                .Build();
            }

            return new SecondOrderFEAResult(firstOrderResult, secondOrderResult, criticalLoadResult);
        }

        /// <summary>
        /// The matrix is summed once from each element's global flexural stiffness matrix, and
        /// every later call returns the cached copy.
        /// </summary>
        internal FEAMatrix GetFlexuralStiffnessMatrix()
        {
            if (_flexuralStiffnessMatrix != null) return _flexuralStiffnessMatrix;

            var matrixBuilder = SystemMatrixBuilder.NewBuilder()
                .WithDegreesOfFreedom(DegreesOfFreedom);

            foreach (var element in Elements)
            {
                matrixBuilder.AddGlobalMatrix(element.GetFlexuralStiffnessMatrix());
            }

            var matrix = matrixBuilder.Build();
            _flexuralStiffnessMatrix = matrix;
            return matrix;
        }

        /// <summary>
        /// Rebuilt on every call because the masses are an argument; each mass maps itself onto the
        /// global degrees of freedom.
        /// </summary>
        private FEAMatrix GetMassMatrix(IEnumerable<Mass> masses)
        {
            var matrixBuilder = SystemMatrixBuilder.NewBuilder()
                .WithDegreesOfFreedom(DegreesOfFreedom);

            foreach (var mass in masses)
            {
                matrixBuilder.AddGlobalMatrix(mass.GetGlobalMassMatrix(DegreesOfFreedom));
            }

            return matrixBuilder.Build();
        }

        /// <summary>
        /// Adds the geometric stiffness of each listed element, built from its section-force
        /// functions, plus the geometric stiffness the load collection contributes. The Get methods
        /// are passed as delegates, so forces are evaluated at whatever positions x the element
        /// requests.
        /// </summary>
        private FEAMatrix GetGeometricStiffnessMatrix(IEnumerable<IElementNonLinearSettings> elementNonLinearSettings, LoadCollection loads)
        {
            var matrixBuilder = SystemMatrixBuilder.NewBuilder()
                .WithDegreesOfFreedom(DegreesOfFreedom);

            foreach (var nonLinearSetting in elementNonLinearSettings)
            {
                var localGeometricStiffnessMatrix = nonLinearSetting.Element.GetGeometricStiffnessMatrix(
                    nonLinearSetting.GetNormalForce,
                    nonLinearSetting.GetStrongAxisBendingMoment,
                    nonLinearSetting.GetStrongAxisShearForce,
                    nonLinearSetting.GetWeakAxisBendingMoment,
                    nonLinearSetting.GetWeakAxisShearForce,
                    nonLinearSetting.DestabilizingElementLoads);
                matrixBuilder.AddGlobalMatrix(localGeometricStiffnessMatrix);
            }

            // add distored point loads
            matrixBuilder.AddGlobalMatrix(loads.GetGeometricStiffnessMatrix());

            return matrixBuilder.Build();
        }

        /// <summary>
        /// Built once from the global degrees of freedom and the nodal supports, then returned from
        /// the cache.
        /// </summary>
        private BoundryConditions GetBoundryConditions()
        {
            if (_boundryConditions != null) return _boundryConditions;

            var bcBuilder = BoundryConditionBuilder.NewBuilder()
                .WithDegreesOfFreedom(DegreesOfFreedom)
                .WithNodalSupports(NodalSupports)
                ;

            var conditions = bcBuilder.Build();
            _boundryConditions = conditions;
            return conditions;
        }
    }
}
