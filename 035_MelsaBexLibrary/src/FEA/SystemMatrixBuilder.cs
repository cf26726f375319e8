/*
 * Sums matrices that each cover some of the system's degrees of freedom into one dense square
 * matrix over the collection given to WithDegreesOfFreedom, which Build requires before it runs.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA
{
    /// <summary>
    /// Assembles matrices over parts of the system's degrees of freedom into one system matrix.
    /// </summary>
    internal class SystemMatrixBuilder
    {
        private DegreeOfFreedomCollection? _degreesOfFreedom;
        private readonly List<FEAMatrix> _matrices = new();

        internal static SystemMatrixBuilder NewBuilder() => new();

        private SystemMatrixBuilder() { }

        internal SystemMatrixBuilder WithDegreesOfFreedom(DegreeOfFreedomCollection degreesOfFreedom)
        {
            _degreesOfFreedom = degreesOfFreedom;
            return this;
        }

        internal SystemMatrixBuilder AddGlobalMatrix(FEAMatrix matrix)
        {
            _matrices.Add(matrix ?? throw new ArgumentNullException(nameof(matrix)));
            return this;
        }

        internal FEAMatrix Build()
        {
            if (_degreesOfFreedom is null) throw new Exception($"{nameof(_degreesOfFreedom)} is not set");

            // A degree of freedom's row and column is its place in the collection, and one that is
            // missing from it makes the lookup throw. For example, the collection [a, b, c] and a
            // matrix over [c, a] give positions [2, 0], so entry (0, 1) lands at (2, 0).
            var positions = _degreesOfFreedom.Select((item, index) => (item, index)).ToDictionary(item => item.item, item => item.index);
            var systemMatrix = Matrix<double>.Build.Dense(_degreesOfFreedom.Count, _degreesOfFreedom.Count);
            foreach (var matrix in _matrices)
            {
                var matrixPositions = matrix.DegreesOfFreedom.Select(item => positions[item]).ToArray();
                var values = matrix.GetMatrix();
                // Entries of different matrices that land on the same place add up.
                for (int i = 0; i < matrixPositions.Length; i++)
                    for (int j = 0; j < matrixPositions.Length; j++)
                        systemMatrix[matrixPositions[i], matrixPositions[j]] += values[i, j];
            }
            return new(systemMatrix, _degreesOfFreedom);
        }
    }
}
