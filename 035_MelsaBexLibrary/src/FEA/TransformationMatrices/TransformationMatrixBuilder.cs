/*
 * Builds a TransformationMatrix with one row per local degree of freedom and one column per global
 * degree of freedom that some row depends on. Build needs the local collection, the collection
 * builder and both nodes; the angles and end offsets default to zero. Each local degree of freedom
 * is expanded by GetGlobalFactors into factors on global types, using the rotation rows and the
 * offset of its own end. Each factor is then attached to the global degree of freedom that the
 * shared builder returns for that node, type and release.
 */
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.Models;

namespace MelsaBex.Library.FEA.TransformationMatrices
{
    /// <summary>
    /// Builds the transformation of an element from the global axes to its local axes, with the end
    /// offsets given in local axes. Global degrees of freedom are taken from the shared collection
    /// builder, only for the global directions a local degree of freedom depends on.
    /// </summary>
    internal class TransformationMatrixBuilder
    {
        /// <summary>
        /// Factors below this size are dropped, so rounding noise such as Math.Cos(Math.PI / 2),
        /// about 6e-17, adds no column.
        /// </summary>
        private const double Tolerance = 1e-12;

        private DegreeOfFreedomCollection? _localDegreesOfFreedom;
        private DegreeOfFreedomCollectionBuilder? _degreeOfFreedomCollectionBuilder;
        private Node? _startNode;
        private Node? _endNode;
        private double _pitch;
        private double _yaw;
        private double _roll;
        /// <summary>
        /// Offsets in local axes, as x, y and z; they stay zero unless set.
        /// </summary>
        private double[] _startTranslation = new double[3];
        private double[] _endTranslation = new double[3];

        internal static TransformationMatrixBuilder NewBuilder() => new();

        private TransformationMatrixBuilder() { }

        internal TransformationMatrixBuilder AddLocalDegreesOfFreedom(DegreeOfFreedomCollection localDegreesOfFreedom)
        {
            _localDegreesOfFreedom = localDegreesOfFreedom;
            return this;
        }

        internal TransformationMatrixBuilder AddDegreeOfFreedomCollectionBuilder(DegreeOfFreedomCollectionBuilder degreeOfFreedomCollectionBuilder)
        {
            _degreeOfFreedomCollectionBuilder = degreeOfFreedomCollectionBuilder;
            return this;
        }

        internal TransformationMatrixBuilder AddStartNode(Node startNode)
        {
            _startNode = startNode;
            return this;
        }

        internal TransformationMatrixBuilder AddEndNode(Node endNode)
        {
            _endNode = endNode;
            return this;
        }

        internal TransformationMatrixBuilder AddRotation(double pitch, double yaw, double roll)
        {
            _pitch = pitch;
            _yaw = yaw;
            _roll = roll;
            return this;
        }

        internal TransformationMatrixBuilder AddStartTranslation(double x, double y, double z)
        {
            _startTranslation = new[] { x, y, z };
            return this;
        }

        internal TransformationMatrixBuilder AddEndTranslation(double x, double y, double z)
        {
            _endTranslation = new[] { x, y, z };
            return this;
        }

        internal TransformationMatrix Build()
        {
            if (_localDegreesOfFreedom is null) throw new Exception($"{nameof(_localDegreesOfFreedom)} is not set");
            if (_degreeOfFreedomCollectionBuilder is null) throw new Exception($"{nameof(_degreeOfFreedomCollectionBuilder)} is not set");
            if (_startNode is null) throw new Exception($"{nameof(_startNode)} is not set");
            if (_endNode is null) throw new Exception($"{nameof(_endNode)} is not set");

            // Both offsets are turned into global axes with the same rotation, so the angles
            // affect them as well.
            var rotation = GetRotationMatrix();
            var startTranslation = GetTranslationMatrix(rotation, _startTranslation);
            var endTranslation = GetTranslationMatrix(rotation, _endTranslation);

            var globalDegreesOfFreedom = new List<DegreeOfFreedom>();
            var rows = new List<Dictionary<DegreeOfFreedom, double>>();
            foreach (var localDegreeOfFreedom in _localDegreesOfFreedom)
            {
                // A local degree of freedom on any node other than the start node takes the end
                // offset.
                var translation = localDegreeOfFreedom.Node == _startNode ? startTranslation : endTranslation;
                var row = new Dictionary<DegreeOfFreedom, double>();
                foreach (var (type, factor) in GetGlobalFactors(localDegreeOfFreedom.Type, rotation, translation))
                {
                    if (Math.Abs(factor) < Tolerance) continue;
                    // The global degree of freedom keeps the local one's node and release flag;
                    // only its type changes.
                    var globalDegreeOfFreedom = _degreeOfFreedomCollectionBuilder.GetDegreeOfFreedom(localDegreeOfFreedom.Node, type, localDegreeOfFreedom.Released);
                    // Columns follow first appearance, in the order of the local degrees of
                    // freedom and then of their factors.
                    if (!globalDegreesOfFreedom.Contains(globalDegreeOfFreedom)) globalDegreesOfFreedom.Add(globalDegreeOfFreedom);
                    row[globalDegreeOfFreedom] = factor;
                }
                rows.Add(row);
            }

            // A column that a row has no factor for is filled with zero.
            var matrix = Matrix<double>.Build.Dense(rows.Count, globalDegreesOfFreedom.Count,
                (i, j) => rows[i].TryGetValue(globalDegreesOfFreedom[j], out double factor) ? factor : 0);
            return new TransformationMatrix(matrix, _localDegreesOfFreedom, new DegreeOfFreedomCollection(globalDegreesOfFreedom));
        }

        /// <summary>
        /// Rows are the local x, y and z axes in global components: yaw about global Z, then pitch
        /// towards global Z, then the roll about the member axis.
        /// </summary>
        private Matrix<double> GetRotationMatrix()
        {
            var yaw = Matrix<double>.Build.DenseOfArray(new[,]
            {
                { Math.Cos(_yaw), Math.Sin(_yaw), 0 },
                { -Math.Sin(_yaw), Math.Cos(_yaw), 0 },
                { 0, 0, 1 },
            });
            var pitch = Matrix<double>.Build.DenseOfArray(new[,]
            {
                { Math.Cos(_pitch), 0, Math.Sin(_pitch) },
                { 0, 1, 0 },
                { -Math.Sin(_pitch), 0, Math.Cos(_pitch) },
            });
            var roll = Matrix<double>.Build.DenseOfArray(new[,]
            {
                { 1, 0, 0 },
                { 0, Math.Cos(_roll), Math.Sin(_roll) },
                { 0, -Math.Sin(_roll), Math.Cos(_roll) },
            });
            // Yaw is applied first. For example, yaw = π/2 with no pitch or roll gives a first row
            // of about (0, 1, 0), so local x lies along global Y.
            return roll * pitch * yaw;
        }

        /// <summary>
        /// The rotation rows are orthonormal, so the transpose turns local components into global
        /// ones. For example, yaw = π/2 and a local offset of (1, 0, 0) give a global offset of
        /// about (0, 1, 0).
        /// </summary>
        private static TranslationMatrix GetTranslationMatrix(Matrix<double> rotation, double[] localTranslation)
        {
            // The offset is given in local axes and turned into global axes.
            var globalTranslation = rotation.TransposeThisAndMultiply(Vector<double>.Build.DenseOfArray(localTranslation));
            return new TranslationMatrix(globalTranslation[0], globalTranslation[1], globalTranslation[2]);
        }

        private static IEnumerable<(DegreeOfFreedomType, double)> GetGlobalFactors(DegreeOfFreedomType localType, Matrix<double> rotation, TranslationMatrix translation)
        {
            var displacements = new[] { DegreeOfFreedomType.XDisplacement, DegreeOfFreedomType.YDisplacement, DegreeOfFreedomType.ZDisplacement };
            var rotations = new[] { DegreeOfFreedomType.XRotation, DegreeOfFreedomType.YRotation, DegreeOfFreedomType.ZRotation };

            // Array.IndexOf gives -1 for a type that is not a displacement, so the rotation branch
            // is tried next.
            int displacementAxis = Array.IndexOf(displacements, localType);
            if (displacementAxis >= 0)
            {
                // The global displacement factors of a local displacement are the rotation row of
                // its axis.
                for (int k = 0; k < 3; k++)
                    yield return (displacements[k], rotation[displacementAxis, k]);
                // A rotation at the node moves the offset end point.
                foreach (var rotationType in rotations)
                    yield return (rotationType, Enumerable.Range(0, 3).Sum(k => rotation[displacementAxis, k] * translation.GetOneDOFsEffectOnAnother(rotationType, displacements[k])));
                // Stops a displacement from also reaching the later branches.
                yield break;
            }

            int rotationAxis = Array.IndexOf(rotations, localType);
            if (rotationAxis >= 0)
            {
                // A local rotation depends only on global rotations, through the same rotation
                // row.
                for (int k = 0; k < 3; k++)
                    yield return (rotations[k], rotation[rotationAxis, k]);
                yield break;
            }

            // Warping is a scalar freedom and is not turned by the rotation.
            yield return (localType, 1);
        }
    }
}
