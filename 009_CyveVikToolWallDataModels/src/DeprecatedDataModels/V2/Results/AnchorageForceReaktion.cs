/*
 * Immutable record of an anchorage force at a position, storing the constructor arguments
 * unchecked.
 */
namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Results
{
    internal class AnchorageForceReaktion
    {
        public AnchorageForceReaktion(double x, double y, double force)
        {
            X = x;
            Y = y;
            Force = force;
        }

        public double X { get; }

        public double Y { get; }

        public double Force { get; }
    }
}
