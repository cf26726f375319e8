using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA
{
    /// <summary>
    /// A vector whose entries follow a collection of degrees of freedom, in the collection's order.
    /// </summary>
    internal class FEAVector
    {
        private readonly Vector<double> _vector;
        private Dictionary<DegreeOfFreedom, int>? _positions;

        internal FEAVector(Vector<double> vector, DegreeOfFreedomCollection degreeOfFreedomCollection)
        {
            _vector = vector ?? throw new ArgumentNullException(nameof(vector));
            DegreesOfFreedom = degreeOfFreedomCollection ?? throw new ArgumentNullException(nameof(degreeOfFreedomCollection));
            if (vector.Count != degreeOfFreedomCollection.Count)
            {
                throw new ArgumentException("The vector size does not match the degrees of freedom", nameof(vector));
            }
        }

        internal DegreeOfFreedomCollection DegreesOfFreedom { get; }

        /// <summary>
        /// The entry of a degree of freedom, found by its place in the collection.
        /// </summary>
        internal double this[DegreeOfFreedom degreeOfFreedom] => _vector[GetPosition(degreeOfFreedom)];

        /// <summary>
        /// The underlying storage, not a copy.
        /// </summary>
        internal Vector<double> GetVector() => _vector;

        /// <summary>
        /// A new vector scaled by a factor.
        /// </summary>
        internal FEAVector Multiply(double factor) => new(_vector.Multiply(factor), DegreesOfFreedom);

        private int GetPosition(DegreeOfFreedom degreeOfFreedom)
        {
            _positions ??= DegreesOfFreedom.Select((item, index) => (item, index)).ToDictionary(item => item.item, item => item.index);
            if (!_positions.TryGetValue(degreeOfFreedom, out int position))
            {
                throw new ArgumentException("The degree of freedom is not part of the vector", nameof(degreeOfFreedom));
            }
            return position;
        }

        public static FEAVector operator +(FEAVector a, FEAVector b)
        {
            CheckSameDegreesOfFreedom(a, b);
            return new(a._vector + b._vector, a.DegreesOfFreedom);
        }

        public static FEAVector operator -(FEAVector a, FEAVector b)
        {
            CheckSameDegreesOfFreedom(a, b);
            return new(a._vector - b._vector, a.DegreesOfFreedom);
        }

        /// <summary>
        /// The dot product.
        /// </summary>
        public static double operator *(FEAVector a, FEAVector b)
        {
            CheckSameDegreesOfFreedom(a, b);
            return a._vector * b._vector;
        }

        private static void CheckSameDegreesOfFreedom(FEAVector a, FEAVector b)
        {
            if (!a.DegreesOfFreedom.ContainsTheSameDegreesOfFreedomAs(b.DegreesOfFreedom))
            {
                throw new ArgumentException("The vectors do not contain the same degrees of freedom");
            }
        }
    }
}
