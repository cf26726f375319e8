using BelveZa.Timber.Library.Services;
using System;
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Rectangular timber section whose height varies linearly along the member between a
    /// start height and an end height. Width is constant along the member.
    /// </summary>
    /// <remarks>
    /// Cross-sectional properties (A, Iy, Iz, Wely, Welz, It, shear areas) are evaluated at
    /// a relative location along the member.
    /// </remarks>
    public class RectangularTimberTaperedSection : ITimberTaperedSection, ICloneable
    {
        /// <summary>
        /// Parses names like "100x300-500" as width x start height - end height, in millimetre.
        /// </summary>
        internal static RectangularTimberTaperedSection? GetSection(string name)
        {
            var sectionNameMatch = SectionNameType.Match(name);
            if (sectionNameMatch.Success)
            {
                // The local named height is actually the width. It is passed as the first
                // constructor argument.
                double height = double.Parse(sectionNameMatch.Groups[1].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                double startHeight = double.Parse(sectionNameMatch.Groups[2].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                double endHeight = double.Parse(sectionNameMatch.Groups[3].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);

                var heightInMeter = height / 1000;
                var startHeightInMeter = startHeight / 1000;
                var endHeightInMeter = endHeight / 1000;
                return new RectangularTimberTaperedSection(heightInMeter, startHeightInMeter, endHeightInMeter);
            }
            return null;
        }

        /// <summary>
        /// Non-capturing decimal groups keep the three values in capture groups 1, 2 and 3.
        /// </summary>
        internal static Regex SectionNameType { get; } = new Regex(@"^(\d+(?:[.,]\d+)?)x(\d+(?:[.,]\d+)?)-(\d+(?:[.,]\d+)?)$",RegexOptions.IgnoreCase);

        private readonly RectangularSectionServices _rectangularSectionService = new RectangularSectionServices();

        /// <summary>Initializes a rectangular tapered timber section.</summary>
        /// <param name="width">Section width along the local Z axis, in metre (constant along the member).</param>
        /// <param name="startHeight">Section height along the local Y axis at the start, in metre.</param>
        /// <param name="endHeight">Section height along the local Y axis at the end, in metre.</param>
        /// <param name="centerCoordinate">Local Y / Z coordinate of the geometric centre.
        /// Defaults to (0, 0) when null.</param>
        /// <exception cref="Exception">Thrown if width, start height, or end height is missing
        /// or not greater than zero.</exception>
        public RectangularTimberTaperedSection(double width, double startHeight, double endHeight, Coordinate? centerCoordinate = null)
        {
            // Start and end heights may differ in either direction, and equal heights are
            // accepted.
            Width = width;
            StartHeight = startHeight;
            EndHeight = endHeight;
            CenterCoordinate = centerCoordinate;
            if (CenterCoordinate == null) CenterCoordinate = new Coordinate(0, 0);

            // NaN is tested explicitly because NaN <= 0 is false.
            if (Width <= 0 || double.IsNaN(Width)) throw new Exception($"Width is out of range - {Width}");
            if (StartHeight <= 0 || double.IsNaN(StartHeight)) throw new Exception($"Start height is out of range - {StartHeight}");
            if (EndHeight <= 0 || double.IsNaN(EndHeight)) throw new Exception($"End height is out of range - {EndHeight}");
            if (CenterCoordinate == null) throw new Exception($"CenterCoordinate is not set - {CenterCoordinate}");
        }

        /// <summary>Unique section name encoding width, start height and end height (in millimetre) as W#xS#-E#.</summary>
        public string Name { get { return $"{Math.Round(Width * 1000, 8)}x{Math.Round(StartHeight * 1000, 8)}-{Math.Round(EndHeight * 1000, 8)}"; } }

        /// <summary>Section width along the local Z axis, in metre.</summary>
        public double Width { get; }

        /// <summary>Section height along the local Y axis at the start, in metre.</summary>
        public double StartHeight { get; }

        /// <summary>Section height along the local Y axis at the end, in metre.</summary>
        public double EndHeight { get; }

        /// <summary>Local Y / Z coordinate of the geometric centre of the section.</summary>
        public Coordinate CenterCoordinate { get; }

        /// <summary>Cross-sectional area at relative location <paramref name="relativeLocation"/>, in square metre.</summary>
        public double A(double relativeLocation)
        {
            // Properties are not cached because they vary with relativeLocation. Each call
            // recomputes the value from Depth.
            return _rectangularSectionService.GetArea(Depth(relativeLocation), Width);
        }

        /// <summary>Section second moment of area about the local Y axis at
        /// <paramref name="relativeLocation"/>, in metre^4.</summary>
        public double Iy(double relativeLocation)
        {
            return _rectangularSectionService.GetMomentOfInertia(Depth(relativeLocation), Width);
        }

        /// <summary>Section second moment of area about the local Z axis at
        /// <paramref name="relativeLocation"/>, in metre^4.</summary>
        public double Iz(double relativeLocation)
        {
            return _rectangularSectionService.GetMomentOfInertia(Width, Depth(relativeLocation));
        }

        /// <summary>Section elastic section modulus about the local Y axis at
        /// <paramref name="relativeLocation"/>, in metre^3.</summary>
        public double Wely(double relativeLocation)
        {
            return _rectangularSectionService.GetFirstMomentOfArea(Depth(relativeLocation), Width);
        }

        /// <summary>Section elastic section modulus about the local Z axis at
        /// <paramref name="relativeLocation"/>, in metre^3.</summary>
        public double Welz(double relativeLocation)
        {
            return _rectangularSectionService.GetFirstMomentOfArea(Width, Depth(relativeLocation));
        }

        /// <summary>Section torsional moment of inertia at <paramref name="relativeLocation"/>,
        /// in metre^4.</summary>
        public double It(double relativeLocation)
        {
            return _rectangularSectionService.GetTorsionalMomentOfInertia(Depth(relativeLocation), Width);
        }

        /// <summary>Section depth along the Y axis at <paramref name="relativeLocation"/> (linear
        /// interpolation between <see cref="StartHeight"/> and <see cref="EndHeight"/>), in metre.</summary>
        public double Depth(double relativeLocation)
        {
            // Linear interpolation: 0 gives StartHeight and 1 gives EndHeight. Example: start 0.3,
            // end 0.5 and location 0.5 give 0.4 m. Values outside 0..1 extrapolate.
            return StartHeight + (EndHeight - StartHeight) * relativeLocation;
        }

        /// <summary>Effective shear area along the Y axis at <paramref name="relativeLocation"/>, in metre^2.</summary>
        public double AyShear(double relativeLocation)
        {
            return 5.0 / 6.0 * Depth(relativeLocation) * Width;
        }

        /// <summary>Effective shear area along the Z axis at <paramref name="relativeLocation"/>, in metre^2.</summary>
        public double AzShear(double relativeLocation)
        {
            return 5.0 / 6.0 * Depth(relativeLocation) * Width;
        }

        /// <summary>Radius of gyration about the local Y axis at
        /// <paramref name="relativeLocation"/>, in metre.</summary>
        public double iy(double relativeLocation)
        {
            // This is a class method with the same body as the interface default.
            return Math.Sqrt(Iy(relativeLocation) / A(relativeLocation));
        }

        /// <summary>Radius of gyration about the local Z axis at
        /// <paramref name="relativeLocation"/>, in metre.</summary>
        public double iz(double relativeLocation)
        {
            return Math.Sqrt(Iz(relativeLocation) / A(relativeLocation));
        }

        /// <summary>Returns a <see cref="RectangularTimberSection"/> with this width, centre
        /// coordinate and the interpolated <see cref="Depth"/> at
        /// <paramref name="relativeLocation"/>.</summary>
        public ITimberSection GetSection(double relativeLocation)
        {
            // A depth of zero or less, reachable by extrapolating beyond 0..1, makes the
            // RectangularTimberSection constructor throw.
            double depth = Depth(relativeLocation);
            return new RectangularTimberSection(Width, depth, CenterCoordinate);
        }

        /// <summary>Returns a new <see cref="RectangularTimberTaperedSection"/> with the same dimensions.</summary>
        /// <returns>A cloned <see cref="RectangularTimberTaperedSection"/>.</returns>
        public RectangularTimberTaperedSection Clone()
        {
            return new RectangularTimberTaperedSection(Width, StartHeight, EndHeight, CenterCoordinate);
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
