/*
 * Holds a node's three coordinates. Each must lie strictly between double.MinValue and
 * double.MaxValue, so NaN, both infinities and the two extreme finite values throw
 * ArgumentOutOfRangeException for that coordinate.
 */
namespace MelsaBex.Library.Models
{
    public class Node
    {
        public Node(double x, double y, double z)
        {
            if (double.IsNaN(x) || x <= double.MinValue || x >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(x)); }
            X = x;
            if (double.IsNaN(y) || y <= double.MinValue || y >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(y)); }
            Y = y;
            if (double.IsNaN(z) || z <= double.MinValue || z >= double.MaxValue) { throw new ArgumentOutOfRangeException(nameof(z)); }
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}
