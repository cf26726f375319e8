/*
 * Sums vectors that each cover some of the system's degrees of freedom into one dense vector over
 * the collection given to WithDegreesOfFreedom, which Build requires before it runs.
 */
using MathNet.Numerics.LinearAlgebra;

namespace MelsaBex.Library.FEA
{
    /// <summary>
    /// Assembles vectors over parts of the system's degrees of freedom into one system vector.
    /// </summary>
    internal class SystemVectorBuilder
    {
        private DegreeOfFreedomCollection? _degreesOfFreedom;
        private readonly List<FEAVector> _vectors = new();

        internal static SystemVectorBuilder NewBuilder() => new();

        private SystemVectorBuilder() { }

        internal SystemVectorBuilder WithDegreesOfFreedom(DegreeOfFreedomCollection degreesOfFreedom)
        {
            _degreesOfFreedom = degreesOfFreedom;
            return this;
        }

        internal SystemVectorBuilder WithGlobalVector(FEAVector vector)
        {
            _vectors.Add(vector ?? throw new ArgumentNullException(nameof(vector)));
            return this;
        }

        internal FEAVector Build()
        {
            if (_degreesOfFreedom is null) throw new Exception($"{nameof(_degreesOfFreedom)} is not set");

            // A degree of freedom's entry is its place in the collection, and one from an added
            // vector that is missing from it makes the lookup throw.
            var positions = _degreesOfFreedom.Select((item, index) => (item, index)).ToDictionary(item => item.item, item => item.index);
            var systemVector = Vector<double>.Build.Dense(_degreesOfFreedom.Count);
            foreach (var vector in _vectors)
            {
                var values = vector.GetVector();
                // i walks the vector's entries in step with its collection, whose order they
                // follow. For example, a vector over [c, a] in a system [a, b, c] adds its first
                // entry at 2 and its second at 0.
                int i = 0;
                foreach (var degreeOfFreedom in vector.DegreesOfFreedom)
                {
                    systemVector[positions[degreeOfFreedom]] += values[i++];
                }
            }
            return new(systemVector, _degreesOfFreedom);
        }
    }
}
