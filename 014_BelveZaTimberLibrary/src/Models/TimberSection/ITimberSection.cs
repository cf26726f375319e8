using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.StressCalculators;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Geometric base for a timber cross-section. Exposes the section name, cross-sectional
    /// properties (A, Iy, Iz, Wely, Welz, It), the relevant shear areas, and factory
    /// methods for the stress calculators and EN1995-1-2 reduced cross-section used in
    /// design checks. Implementations include rectangular and circular cross-sections.
    /// </summary>
    public interface ITimberSection : ICloneable
    {
        /// <summary>Unique section name used to identify the cross-section.</summary>
        string Name { get; }

        /// <summary>Gross cross-sectional area, A, in square metre.</summary>
        double A { get; }

        /// <summary>Section second moment of area about the local Y axis (major axis), in metre^4.</summary>
        double Iy { get; }

        /// <summary>Section second moment of area about the local Z axis (minor axis), in metre^4.</summary>
        double Iz { get; }

        /// <summary>Section elastic section modulus about the local Y axis, in metre^3.</summary>
        double Wely { get; }

        /// <summary>Section elastic section modulus about the local Z axis, in metre^3.</summary>
        double Welz { get; }

        /// <summary>Section torsional moment of inertia, in metre^4.</summary>
        double It { get; }

        /// <summary>Section depth along the Y axis, in metre.</summary>
        double Depth { get; }

        /// <summary>Effective shear area along the Y axis, in metre^2.</summary>
        double AyShear { get; }

        /// <summary>Effective shear area along the Z axis, in metre^2.</summary>
        double AzShear { get; }

        /// <summary>Local Y / Z coordinate of the geometric centre of the section.</summary>
        Coordinate CenterCoordinate { get; }

        /// <summary>Radius of gyration about the local Y axis, in metre.</summary>
        public double iy => Math.Sqrt(Iy / A);

        /// <summary>Radius of gyration about the local Z axis, in metre.</summary>
        public double iz => Math.Sqrt(Iz / A);

        /// <summary>Builds a tension-stress calculator for a design axial force against this
        /// section; see EN 1995-1-1 Cl. 6.1.2.</summary>
        Eq_SigmaT0d GetTensionStressCalculator(double NEd);

        /// <summary>Builds a compression-stress calculator for a design axial force against
        /// this section; see EN 1995-1-1 Cl. 6.1.4.</summary>
        Eq_SigmaC0d GetCompressionStressCalculator(double NEd);

        /// <summary>Builds a bending-stress calculator about the strong axis (Y) for a design
        /// bending moment acting about the section Y axis; see EN 1995-1-1 Cl. 6.1.6.</summary>
        Eq_SigmaMyd GetStrongAxisBendingStressCalculator(double MyEd);

        /// <summary>Builds a bending-stress calculator about the weak axis (Z) for a design
        /// bending moment acting about the section Z axis; see EN 1995-1-1 Cl. 6.1.6.</summary>
        Eq_SigmaMzd GetWeakAxisBendingStressCalculator(double MzEd);

        /// <summary>Builds a shear-stress calculator for a design shear force; see
        /// EN 1995-1-1 Cl. 6.1.7(1).</summary>
        Eq_TauD GetShearStressCalculator(double VEd, double kcr);

        /// <summary>Builds a torsion-stress calculator for a design torsional moment.</summary>
        Eq_Tau_torD GetTorsionStressCalculator(double TEd);

        /// <summary>Creates a reduced-cross-section calculator for this section under fire load,
        /// using the reduced cross-section method of EN1995-1-2 clause 4.2.2.</summary>
        Section4_2_2Base GetReducedSectionCalculator(TimberMaterial timberMaterial, FireSettings fireSettings);
    }
    /// <summary>
    /// Display helpers for an <see cref="ITimberSection"/>: produces a list of
    /// (parameter, value) rows with unit-converted values, plus the section name.
    /// </summary>
    public static class ITimberSectionExtensions
    {
        /// <summary>Builds the parameter/value rows of the section, including width and height
        /// for rectangular sections, diameter for circular sections, plus area, section moduli,
        /// second moments of area about both axes and the torsional moment of inertia.</summary>
        public static List<(string parameter, string value)> GetSectionParemeters(this ITimberSection timberSection, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Area> areaConverter, IUnitConverter<Volume> sectionModulusConverter, IUnitConverter<SecondMomentOfArea> momentOfInertiaConverter)
        {
            // Rows are added in a fixed order: dimensions first, then A, the moduli, the second
            // moments and the torsion constant.
            List<(string parameter, string value)> retval = new List<(string parameter, string value)>();

            // Only the rectangular and circular types add dimension rows. Any other ITimberSection
            // gets the property rows only.
            RectangularTimberSection? rect = timberSection as RectangularTimberSection;
            if (rect != null)
            {
                retval.Add(("b", geometryConverter.GetDisplayString(rect.Width)));
                retval.Add(("h", geometryConverter.GetDisplayString(rect.Height)));
            }

            CircularTimberSection? circ = timberSection as CircularTimberSection;
            if (circ != null)
            {
                retval.Add(("d", geometryConverter.GetDisplayString(circ.Diameter)));
            }
            // The null-conditional with a fallback of 0 means a null section yields zero-valued
            // rows instead of throwing. The type tests above also return null for it.
            retval.Add(("A", areaConverter.GetDisplayString(timberSection?.A ?? 0)));
            retval.Add(("W_{el,y}", sectionModulusConverter.GetDisplayString(timberSection?.Wely ?? 0)));
            retval.Add(("W_{el,z}", sectionModulusConverter.GetDisplayString(timberSection?.Welz ?? 0)));
            retval.Add(("I_{y}", momentOfInertiaConverter.GetDisplayString(timberSection?.Iy ?? 0)));
            retval.Add(("I_{z}", momentOfInertiaConverter.GetDisplayString(timberSection?.Iz ?? 0)));
            retval.Add(("I_{tor}", momentOfInertiaConverter.GetDisplayString(timberSection?.It ?? 0)));
            return retval;
        }

        /// <summary>Returns the section's name, or the literal <c>"Invalid Section"</c> if
        /// <paramref name="timberSection"/> is null.</summary>
        public static string GetSectionName(this ITimberSection timberSection) => timberSection?.Name ?? "Invalid Section";

        /// <summary>Returns the cross-section's overall height for the concrete subtype
        /// (rectangular height or circular diameter).</summary>
        /// <exception cref="InvalidOperationException">Thrown if the section is neither rectangular
        /// nor circular.</exception>
        public static double GetHeight(this ITimberSection timberSection)
        {
            // The type is resolved by runtime type tests, so a new section type must be added here
            // or it throws.
            RectangularTimberSection? rect = timberSection as RectangularTimberSection;
            if (rect != null) return rect.Height;
            CircularTimberSection? circ = timberSection as CircularTimberSection;
            if (circ != null) return circ.Diameter;
            throw new InvalidOperationException("Unknown section type");
        }
    }
}
