using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA.TransformationMatrices
{
    /// <summary>
    /// Maps an element's global degrees of freedom onto its local ones: u_local = T · u_global.
    /// </summary>
    internal class TransformationMatrix
    {
        private readonly Matrix<double> _matrix;
        private readonly Dictionary<DegreeOfFreedom, int> _localPositions;

        internal TransformationMatrix(Matrix<double> matrix, DegreeOfFreedomCollection localDegreesOfFreedom, DegreeOfFreedomCollection globalDegreesOfFreedom)
        {
            _matrix = matrix ?? throw new ArgumentNullException(nameof(matrix));
            LocalDegreesOfFreedom = localDegreesOfFreedom ?? throw new ArgumentNullException(nameof(localDegreesOfFreedom));
            GlobalDegreesOfFreedom = globalDegreesOfFreedom ?? throw new ArgumentNullException(nameof(globalDegreesOfFreedom));
            _localPositions = LocalDegreesOfFreedom.Select((item, index) => (item, index)).ToDictionary(item => item.item, item => item.index);
        }

        internal DegreeOfFreedomCollection LocalDegreesOfFreedom { get; }
        internal DegreeOfFreedomCollection GlobalDegreesOfFreedom { get; }

        /// <summary>
        /// Tᵀ · K · T, for a matrix over any part of the local degrees of freedom.
        /// </summary>
        internal FEAMatrix ConvertLocalToGlobal(FEAMatrix localMatrix)
        {
            var transformation = GetRows(localMatrix.DegreesOfFreedom);
            return new(transformation.TransposeThisAndMultiply(localMatrix.GetMatrix()) * transformation, GlobalDegreesOfFreedom);
        }

        /// <summary>
        /// Tᵀ · f, for a vector over any part of the local degrees of freedom.
        /// </summary>
        internal FEAVector ConvertLocalToGlobal(FEAVector localVector)
        {
            var transformation = GetRows(localVector.DegreesOfFreedom);
            return new(transformation.TransposeThisAndMultiply(localVector.GetVector()), GlobalDegreesOfFreedom);
        }

        /// <summary>
        /// T · u, picking the element's entries out of a system vector.
        /// </summary>
        internal FEAVector ConvertSystemToLocal(FEAVector systemVector)
        {
            var globalValues = Vector<double>.Build.Dense(GlobalDegreesOfFreedom.Count, index => systemVector[GlobalDegreesOfFreedom[index]]);
            return new(_matrix * globalValues, LocalDegreesOfFreedom);
        }

        private Matrix<double> GetRows(DegreeOfFreedomCollection localDegreesOfFreedom)
        {
            var rows = localDegreesOfFreedom.Select(item => _localPositions.TryGetValue(item, out int position)
                ? position
                : throw new ArgumentException("The degree of freedom is not a local degree of freedom of the element")).ToArray();
            return Matrix<double>.Build.Dense(rows.Length, _matrix.ColumnCount, (i, j) => _matrix[rows[i], j]);
        }
    }
}
