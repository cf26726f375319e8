/*
 * Holds the imperfection at one location along a member as a deformation and a rotation for each
 * of the strong and weak axes. All values are set once in the constructor and exposed through
 * get-only properties.
 */
namespace DaldaVo.Solver.Models.Imperfections
{
    internal class NodalImperfection
    {
        internal NodalImperfection(double location, double strongAxisDeformation, double strongAxisRotation, double weakAxisDeformation, double weakAxisRotation)
        {
            Location = location;
            StrongAxisDeformation = strongAxisDeformation;
            StrongAxisRotation = strongAxisRotation;
            WeakAxisDeformation = weakAxisDeformation;
            WeakAxisRotation = weakAxisRotation;
        }

        internal double Location { get; }
        internal double StrongAxisDeformation { get; }
        internal double StrongAxisRotation { get; }
        internal double WeakAxisDeformation { get; }
        internal double WeakAxisRotation { get; }
    }
}
