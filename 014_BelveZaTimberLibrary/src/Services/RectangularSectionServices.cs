/*
 * Computes the plain geometric properties of a solid rectangle from its height and width. The
 * values are in the square, cubed or fourth power of whatever length unit the caller passes in.
 */
namespace BelveZa.Timber.Library.Services
{
    /// <summary>
    /// Internal helper to compute rectangular section properties.
    /// </summary>
    internal class RectangularSectionServices
    {
        internal double GetArea(
            double height,
            double width)
        {

            var returnValue = width * height;

            return returnValue;
        }
        internal double GetMomentOfInertia(
            double height,
            double width)
        {

            // The height is cubed, so this is the bending inertia about the axis parallel to the
            // width. For example, height 0.2 and width 0.045 give 0.045·0.008/12 = 3.0e-5.
            var returnValue = (1.0 / 12.0) * width * Math.Pow(height, 3);

            return returnValue;
        }
        internal double GetFirstMomentOfArea(
            double height,
            double width)
        {
            var i = GetMomentOfInertia(height, width);

            // Dividing the inertia by half the height gives width·height²/6. With the figures
            // above, this is 3.0e-5/0.1 = 3.0e-4. A height of zero gives 0/0, which is NaN.
            var returnValue = i / (height / 2.0);

            return returnValue;
        }

        internal double GetTorsionalMomentOfInertia(
    double height,
    double width)
        {
            // Max and Min make the result independent of argument order. For 0.2 and 0.045, the
            // ratio is 0.225, c1 ≈ 0.2861, and the result is ≈ 5.21e-6. If both sides are zero the
            // ratio becomes NaN.
            var longSide = Math.Max(height, width);
            var shortSide = Math.Min(height, width);

            var c1 = 1.0 / 3.0 - 0.21 * (shortSide / longSide) * (1.0 - (1.0 / 12.0) * Math.Pow(shortSide / longSide, 4));

            var returnValue = c1 * Math.Pow(shortSide, 3) * longSide;

            return returnValue;
        }
    }
}
