using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA
{
    /// <summary>
    /// A square matrix whose rows and columns follow a collection of degrees of freedom, in the
    /// collection's order.
    /// </summary>
    internal class FEAMatrix
    {
        private readonly Matrix<double> _matrix;

        /// <summary>
        /// An empty matrix with no degrees of freedom.
        /// </summary>
        internal FEAMatrix() : this(Matrix<double>.Build.Dense(0, 0), new DegreeOfFreedomCollection()) { }

        internal FEAMatrix(Matrix<double> matrix, DegreeOfFreedomCollection degreeOfFreedomCollection)
        {
            _matrix = matrix ?? throw new ArgumentNullException(nameof(matrix));
            DegreesOfFreedom = degreeOfFreedomCollection ?? throw new ArgumentNullException(nameof(degreeOfFreedomCollection));
            if (matrix.RowCount != degreeOfFreedomCollection.Count || matrix.ColumnCount != degreeOfFreedomCollection.Count)
            {
                throw new ArgumentException("The matrix size does not match the degrees of freedom", nameof(matrix));
            }
        }

        internal DegreeOfFreedomCollection DegreesOfFreedom { get; }

        /// <summary>
        /// The underlying storage, not a copy.
        /// </summary>
        internal Matrix<double> GetMatrix() => _matrix;

        /// <summary>
        /// Adds two matrices over the union of their degrees of freedom, ordered by index.
        /// </summary>
        internal FEAMatrix CombineWith(FEAMatrix other)
        {
            var degreesOfFreedom = DegreesOfFreedom.Concat(other.DegreesOfFreedom.Where(item => !DegreesOfFreedom.Contains(item)))
                .OrderBy(item => item.Index)
                .ToList();
            var positions = degreesOfFreedom.Select((item, index) => (item, index)).ToDictionary(item => item.item, item => item.index);

            var matrix = Matrix<double>.Build.Dense(degreesOfFreedom.Count, degreesOfFreedom.Count);
            foreach (var part in new[] { this, other })
            {
                var partPositions = part.DegreesOfFreedom.Select(item => positions[item]).ToArray();
                for (int i = 0; i < partPositions.Length; i++)
                    for (int j = 0; j < partPositions.Length; j++)
                        matrix[partPositions[i], partPositions[j]] += part._matrix[i, j];
            }
            return new(matrix, new DegreeOfFreedomCollection(degreesOfFreedom));
        }

        /// <summary>
        /// Solves this · x = vector.
        /// </summary>
        internal FEAVector Solve(FEAVector vector)
        {
            CheckSameDegreesOfFreedom(vector.DegreesOfFreedom);
            return new(_matrix.Solve(vector.GetVector()), DegreesOfFreedom);
        }

        /// <summary>
        /// Solves this · X = matrix, so the result is this⁻¹ · matrix.
        /// </summary>
        internal FEAMatrix Solve(FEAMatrix matrix)
        {
            CheckSameDegreesOfFreedom(matrix.DegreesOfFreedom);
            return new(_matrix.Solve(matrix._matrix), DegreesOfFreedom);
        }

        public static FEAMatrix operator +(FEAMatrix a, FEAMatrix b)
        {
            a.CheckSameDegreesOfFreedom(b.DegreesOfFreedom);
            return new(a._matrix + b._matrix, a.DegreesOfFreedom);
        }

        public static FEAVector operator *(FEAMatrix matrix, FEAVector vector)
        {
            matrix.CheckSameDegreesOfFreedom(vector.DegreesOfFreedom);
            return new(matrix._matrix * vector.GetVector(), matrix.DegreesOfFreedom);
        }

        private void CheckSameDegreesOfFreedom(DegreeOfFreedomCollection degreesOfFreedom)
        {
            if (!DegreesOfFreedom.ContainsTheSameDegreesOfFreedomAs(degreesOfFreedom))
            {
                throw new ArgumentException("The degrees of freedom do not match");
            }
        }
    }
}
