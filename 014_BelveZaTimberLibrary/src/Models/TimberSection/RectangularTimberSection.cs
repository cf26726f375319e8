using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Services;
using BelveZa.Timber.Library.StressCalculators;
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Solid rectangular timber cross-section defined by a width (along Z) and a height
    /// (along Y).
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class RectangularTimberSection : ITimberSection, ICloneable
    {
        /// <summary>
        /// Parses names like "100x200" (width x height, in millimetre) into metre. Returns null
        /// when the name does not match.
        /// </summary>
        internal static RectangularTimberSection? GetSection(string name)
        {
            var sectionNameMatch = SectionNameType.Match(name);
            if (sectionNameMatch.Success)
            {
                // The height is capture group 3 because group 2 is the optional decimal part of
                // the width. Example: "100x200" gives width 0.1 m and height 0.2 m.
                double height = double.Parse(sectionNameMatch.Groups[3].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);
                double width = double.Parse(sectionNameMatch.Groups[1].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);

                var heightInMeter = height / 1000;
                var widthInMeter = width / 1000;
                return new RectangularTimberSection(widthInMeter, heightInMeter);
            }
            return null;
        }

        /// <summary>
        /// The separator is the letter x, matched in either case because of IgnoreCase.
        /// </summary>
        internal static Regex SectionNameType { get; } = new Regex("^(\\d+([.,]\\d+)?)x(\\d+([.,]\\d+)?)$", RegexOptions.IgnoreCase);

        private readonly RectangularSectionServices _rectangularSectionService = new RectangularSectionServices();

        /// <summary>Initializes a rectangular timber section with the given width and height.</summary>
        /// <param name="width">Section width along the local Z axis, in metre.</param>
        /// <param name="height">Section height along the local Y axis, in metre.</param>
        /// <param name="centerCoordinate">Local Y / Z coordinate of the geometric centre.
        /// Defaults to (0, 0) when null.</param>
        /// <exception cref="Exception">Thrown if width or height is missing or not greater than zero.</exception>
        public RectangularTimberSection(double width, double height, Coordinate? centerCoordinate = null)
        {
            Width = width;

            Height = height;

            CenterCoordinate = centerCoordinate;
            // A null centre defaults to the origin, so the later null check cannot fire.
            if (CenterCoordinate == null) CenterCoordinate = new Coordinate(0, 0);

            // NaN is tested explicitly because NaN <= 0 is false.
            if (Width <= 0 || double.IsNaN(Width)) throw new Exception($"Width is out of range - {Width}");
            if (Height <= 0 || double.IsNaN(Height)) throw new Exception($"Height is out of range - {Height}");
            if (CenterCoordinate == null) throw new Exception($"CenterCoordinate is not set - {CenterCoordinate}");
        }

        /// <summary>Unique section name encoding the width x height (in millimetre) as W#xH#.</summary>
        public string Name { get { return $"{Math.Round(Width * 1000, 8)}x{Math.Round(Height * 1000, 8)}"; } }

        /// <summary>Section width along the local Z axis, in metre.</summary>
        public double Width { get; }

        /// <summary>Section height along the local Y axis, in metre.</summary>
        public double Height { get; }

        /// <summary>Local Y / Z coordinate of the geometric centre of the section.</summary>
        public Coordinate CenterCoordinate { get; }

        /// <summary>
        /// The cached values depend only on Width and Height, which are set only in the
        /// constructor.
        /// </summary>
        private double? _A = null;
        /// <summary>Cross-sectional area, in square metre. Computed lazily and cached.</summary>
        public double A
        {
            get
            {
                if (_A == null) _A = _rectangularSectionService.GetArea(Height, Width);
                return _A.Value;
            }
        }

        private double? _Iy = null;
        /// <summary>Section second moment of area about the local Y axis (major axis), in metre^4.
        /// Computed lazily and cached.</summary>
        public double Iy
        {
            get
            {
                // The argument order differs between axes: (Height, Width) gives the Y-axis
                // properties and (Width, Height) gives the Z-axis properties.
                if (_Iy == null) _Iy = _rectangularSectionService.GetMomentOfInertia(Height, Width);
                return _Iy.Value;
            }
        }

        private double? _Iz = null;
        /// <summary>Section second moment of area about the local Z axis (minor axis), in metre^4.
        /// Computed lazily and cached.</summary>
        public double Iz
        {
            get
            {
                if (_Iz == null) _Iz = _rectangularSectionService.GetMomentOfInertia(Width, Height);
                return _Iz.Value;
            }
        }

        private double? _Wely = null;
        /// <summary>Section modulus about the Y axis, in metre^3. Computed lazily and cached.</summary>
        public double Wely
        {
            get
            {
                if (_Wely == null) _Wely = _rectangularSectionService.GetFirstMomentOfArea(Height, Width);
                return _Wely.Value;
            }
        }

        private double? _Welz = null;
        /// <summary>Section modulus about the Z axis, in metre^3. Computed lazily and cached.</summary>
        public double Welz
        {
            get
            {
                if (_Welz == null) _Welz = _rectangularSectionService.GetFirstMomentOfArea(Width, Height);
                return _Welz.Value;
            }
        }

        private double? _It = null;
        /// <summary>Section torsional moment of inertia, in metre^4. Computed lazily and cached.</summary>
        public double It
        {
            get
            {
                if (_It == null) _It = _rectangularSectionService.GetTorsionalMomentOfInertia(Height, Width);
                return _It.Value;
            }
        }

        /// <summary>Section depth along the Y axis (i.e. <see cref="Height"/>), in metre.</summary>
        public double Depth => Height;

        /// <summary>Effective shear area along the Y axis, in metre^2.</summary>
        public double AyShear => 5.0 / 6.0 * Height * Width;
        /// <summary>Effective shear area along the Z axis, in metre^2.</summary>
        public double AzShear => 5.0 / 6.0 * Height * Width;

        /// <summary>Builds a tension-stress calculator for a design axial force against this
        /// section; see EN 1995-1-1 Cl. 6.1.2.</summary>
        public Eq_SigmaT0d GetTensionStressCalculator(double NEd)
        {
            return new Eq_SigmaT0d(NEd, A);
        }

        /// <summary>Builds a compression-stress calculator for a design axial force against this
        /// section; see EN 1995-1-1 Cl. 6.1.4.</summary>
        public Eq_SigmaC0d GetCompressionStressCalculator(double NEd)
        {
            return new Eq_SigmaC0d(NEd, A);
        }

        /// <summary>Builds a bending-stress calculator about the strong axis (Y) for a design
        /// bending moment acting about the section Y axis; see EN 1995-1-1 Cl. 6.1.6.</summary>
        public Eq_SigmaMyd GetStrongAxisBendingStressCalculator(double MyEd)
        {
            return new Eq_SigmaMyd(MyEd, Wely);
        }

        /// <summary>Builds a bending-stress calculator about the weak axis (Z) for a design
        /// bending moment acting about the section Z axis; see EN 1995-1-1 Cl. 6.1.6.</summary>
        public Eq_SigmaMzd GetWeakAxisBendingStressCalculator(double MzEd)
        {
            return new Eq_SigmaMzd(MzEd, Welz);
        }

        /// <summary>Builds a shear-stress calculator for a design shear force for a rectangular
        /// cross-section of solid timber; see EN 1995-1-1 Cl. 6.1.7(1).</summary>
        public Eq_TauD GetShearStressCalculator(double VEd, double kcr)
        {
            // As for the circular section, the shear area is kcr times the gross area.
            return new Eq_TauD_RectangularTimberSection(VEd, kcr * A);
        }

        /// <summary>Builds a torsion-stress calculator for a design torsional moment for a
        /// rectangular cross-section of solid timber.</summary>
        public Eq_Tau_torD GetTorsionStressCalculator(double TEd)
        {
            return new Eq_Tau_torD_RectangularTimberSection(Height, Width, TEd);
        }

        /// <summary>Creates a reduced-cross-section calculator for this section under fire load,
        /// using the reduced cross-section method of EN1995-1-2 clause 4.2.2.</summary>
        public Section4_2_2Base GetReducedSectionCalculator(TimberMaterial timberMaterial, FireSettings fireSettings)
        {
            return new Section4_2_2_Rectangular(this, timberMaterial, fireSettings);
        }

        /// <summary>Returns a new <see cref="RectangularTimberSection"/> with the same dimensions.</summary>
        /// <returns>A cloned <see cref="RectangularTimberSection"/>.</returns>
        public RectangularTimberSection Clone()
        {
            // The centre coordinate is passed on, so the clone keeps the same centre.
            return new RectangularTimberSection(Width, Height, CenterCoordinate);
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
