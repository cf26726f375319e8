using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Services;
using BelveZa.Timber.Library.StressCalculators;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Solid circular timber cross-section defined by its diameter. The section is centred on
    /// the local Y / Z axes.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class CircularTimberSection : ITimberSection, ICloneable
    {
        /// <summary>
        /// Parses names like "D200" or "d150,5" (in millimetre) into a section in metre. Returns
        /// null when the name does not match.
        /// </summary>
        internal static CircularTimberSection? GetSection(string name)
        {
            var sectionNameMatch = SectionNameType.Match(name);
            if (sectionNameMatch.Success)
            {
                // A comma decimal separator is normalised to a dot so that invariant-culture
                // parsing works under any system culture.
                double diameter = double.Parse(sectionNameMatch.Groups[1].Value.Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture);

                // Example: "D200" gives 200 mm, which becomes 0.2 m.
                var diameterInMeter = diameter / 1000;
                return new CircularTimberSection(diameterInMeter);
            }
            return null;
        }

        /// <summary>
        /// The match is anchored at both ends, so extra text around the name makes it fail. The
        /// leading D may be upper or lower case.
        /// </summary>
        internal static Regex SectionNameType { get; } = new Regex("^D(\\d+([.,]\\d+)?)$", RegexOptions.IgnoreCase);

        /// <summary>Initializes a circular timber section with the given diameter.</summary>
        /// <param name="diameter">Section diameter in metre.</param>
        /// <exception cref="Exception">Thrown if the diameter is missing or not greater than zero.</exception>
        public CircularTimberSection(double diameter)
        {
            Diameter = diameter;
            // The section is always centred at the origin, so the null check below can never fire.
            CenterCoordinate = new Coordinate(0, 0);
            // NaN is tested separately because NaN <= 0 is false and would otherwise pass.
            if (Diameter <= 0 || double.IsNaN(Diameter)) throw new Exception($"Diameter is out of range - {Diameter}");
            if (CenterCoordinate == null) throw new Exception($"CenterCoordinate is not set - {CenterCoordinate}");
        }

        /// <summary>Unique section name encoding the section diameter (in millimetre) as D#.</summary>
        public string Name { get { return $"D{Math.Round(Diameter * 1000, 8)}"; } }

        /// <summary>Section diameter, in metre.</summary>
        public double Diameter { get; }

        /// <summary>Local Y / Z coordinate of the geometric centre of the section.</summary>
        public Coordinate CenterCoordinate { get; }

        /// <summary>
        /// Caching is valid because Diameter is set only in the constructor. Each property is
        /// computed at most once per instance.
        /// </summary>
        private double? _A = null;
        /// <summary>Cross-sectional area, in square metre. Computed lazily from <see cref="Diameter"/> and cached.</summary>
        public double A
        {
            get
            {
                if (_A == null) _A = (Math.PI / 4) * Math.Pow(Diameter, 2);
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
                // Iy and Iz share the same formula because a circle is symmetric about both axes.
                if (_Iy == null) _Iy = (Math.PI / 64) * Math.Pow(Diameter, 4);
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
                if (_Iz == null) _Iz = (Math.PI / 64) * Math.Pow(Diameter, 4);
                return _Iz.Value;
            }
        }

        private double? _Wely = null;
        /// <summary>Section modulus about the Y axis, in metre^3. Computed lazily and cached.</summary>
        public double Wely
        {
            get
            {
                if (_Wely == null) _Wely = (Math.PI / 32) * Math.Pow(Diameter, 3);
                return _Wely.Value;
            }
        }

        private double? _Welz = null;
        /// <summary>Section modulus about the Z axis, in metre^3. Computed lazily and cached.</summary>
        public double Welz
        {
            get
            {
                if (_Welz == null) _Welz = (Math.PI / 32) * Math.Pow(Diameter, 3);
                return _Welz.Value;
            }
        }

        private double? _It = null;
        /// <summary>Section torsional moment of inertia, in metre^4. Computed lazily and cached.</summary>
        public double It
        {
            get
            {
                // The polar moment πd⁴/32 is twice Iy.
                if (_It == null) _It = (Math.PI / 32) * Math.Pow(Diameter, 4);
                return _It.Value;
            }
        }

        /// <summary>Section depth along the Y axis (i.e. <see cref="Diameter"/>), in metre.</summary>
        public double Depth => Diameter;

        /// <summary>Effective shear area along the Y axis, in metre^2.</summary>
        public double AyShear => 2.827433388230814 * Math.Pow(Diameter / 2, 2);
        /// <summary>Effective shear area along the Z axis, in metre^2.</summary>
        public double AzShear => 2.827433388230814 * Math.Pow(Diameter / 2, 2);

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

        /// <summary>Builds a shear-stress calculator for a design shear force for a circular
        /// cross-section of solid timber; see EN 1995-1-1 Cl. 6.1.7(1).</summary>
        public Eq_TauD GetShearStressCalculator(double VEd, double kcr)
        {
            // The shear area passed to the calculator is the gross area scaled by kcr, for example
            // kcr = 0.67 keeps 67% of A.
            return new Eq_TauD_CircularTimberSection(VEd, kcr * A);
        }

        /// <summary>Builds a torsion-stress calculator for a design torsional moment for a
        /// circular cross-section of solid timber.</summary>
        public Eq_Tau_torD GetTorsionStressCalculator(double TEd)
        {
            // The calculator receives the radius, not the diameter.
            return new Eq_Tau_torD_CircularTimberSection(Diameter / 2, TEd);
        }

        /// <summary>Creates a reduced-cross-section calculator for this section under fire load,
        /// using the reduced cross-section method of EN1995-1-2 clause 4.2.2.</summary>
        public Section4_2_2Base GetReducedSectionCalculator(TimberMaterial timberMaterial, FireSettings fireSettings)
        {
            return new Section4_2_2_Circularlar(this, timberMaterial, fireSettings);
        }

        /// <summary>Returns a new <see cref="CircularTimberSection"/> with the same diameter.</summary>
        /// <returns>A cloned <see cref="CircularTimberSection"/>.</returns>
        public CircularTimberSection Clone()
        {
            // Only the diameter is copied. The centre is always (0, 0) anyway.
            return new CircularTimberSection(Diameter);
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
