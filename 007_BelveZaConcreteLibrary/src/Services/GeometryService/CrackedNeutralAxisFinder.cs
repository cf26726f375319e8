/*
 * Finds the depth of the compressed concrete zone by Brent root finding, where each trial depth
 * builds a cracked section that keeps only that depth below the top and the stress at its cut edge
 * is the value driven to zero. The last cracked shape built during the search is kept and returned
 * by GetCrackedSectionShape. Each search resets and then fills the static ConsoleText trace, which
 * all instances share.
 */
using MathNet.Numerics.RootFinding;
using System.Diagnostics.Contracts;
using System.Linq;

namespace BelveZa.Concrete.Library.Services.GeometryService
{
    class CrackedNeutralAxisFinder
    {
        private Shape? _crackedSectionShape = null;

        internal CrackedNeutralAxisFinder(Shape shape, double MEd, double NEd)
        {
            Shape = shape;
            this.MEd = MEd;
            this.NEd = NEd;
        }
      


        public Shape Shape { get; }
        public double MEd { get; }
        public double NEd { get; }

        internal Shape GetCrackedSectionShape()
        {
            if (_crackedSectionShape == null)
            {
                FindNeutralAxisZValue();
            }
            return _crackedSectionShape!;
        }
        internal double FindNeutralAxisZValue()
        {
            ConsoleText = "";
            double min_x = 0.0001;
            // The search spans the whole height of the boundary lines, and the solver needs the
            // stresses at these two bounds to have opposite signs.
            double max_x = Shape.Lines.Max(item => item.MaxZ()) - Shape.Lines.Min(item => item.MinZ());
            double x0 = min_x;
            double x1 = max_x - 0.0001; //We need the min and max values NOT to be zero in the Brent RootFinding. Therefore, we add/deduct 0.0001
            double solution = MathNet.Numerics.RootFinding.Brent.FindRoot(CalculateDifferenceInStress, x0, x1, accuracy: 0.0001, maxIterations: 100);
            return solution;
        }

        private double CalculateDifferenceInStress(double uncrackedDistance)
        {
            _crackedSectionShape = ShapeConverter.GetCrackedShape(Shape, uncrackedDistance);

            double maxZ = _crackedSectionShape.Lines.Max(item => item.MaxZ());
            double maxZOriginalShape = Shape.Lines.Max(item => item.MaxZ());

            // Shift of the top fibre caused by recentring the cracked shape on its own centroid;
            // NEd times this shift carries the moment over to the new axis.
            double tensionPointDistanceRightTest = maxZ - maxZOriginalShape;
               
            double MEdAtTP = MEd + NEd * tensionPointDistanceRightTest;

            // z is the cut edge of the kept concrete, x below the top, so SigmaC is the stress
            // there from N/A − M·z/Iy.
            double z = _crackedSectionShape.Lines.Max(item => item.MaxZ()) - uncrackedDistance;
            double SigmaC = NEd / _crackedSectionShape.A() - MEdAtTP / _crackedSectionShape.Iy() * z;
            ConsoleText += $"Neutral axis = {uncrackedDistance} - SigmaC = {SigmaC} - MEd at TP = {MEdAtTP} \n";
            return SigmaC;
        }

        internal static string ConsoleText = "";

    }
}
