/*
 * Declares the hollow-section quantities Ap and P, with helpers for a rectangular hollow section
 * measured to wall centrelines.
 */
using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models.Sections
{
    public interface IHollowSection
    {
        double Ap { get; }
        double P { get; }
        internal static double GetPRectangularHollowSection(double h, double t1, double b, double t2, double rOuter, double rInner)
        {
            // Corners use the mean of both radii, and zero radii give plain rectangle values.
            double r = (rOuter + rInner) / 2;
            return 2 * ((h - t1) + (b - t2)) - 2 * r * (4 - System.Math.PI);
        }
        internal static double GetApRectangularHollowSection(double h, double t1, double b, double t2, double rOuter, double rInner)
        {
            double r = (rOuter + rInner) / 2;
            return (h - t1) * (b-t2) - System.Math.Pow(r, 2) * (4 - System.Math.PI);
        }
    }
}
