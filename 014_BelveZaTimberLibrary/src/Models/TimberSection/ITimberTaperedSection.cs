using BelveZa.Timber.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Geometric base for a tapered timber cross-section. Cross-sectional properties
    /// (<c>A</c>, <c>Iy</c>, <c>Iz</c>, <c>Wely</c>, <c>Welz</c>, <c>It</c>, shear areas) vary
    /// along the member, parameterised by a relative location measured from the start
    /// to the end of the member.
    /// </summary>
    public interface ITimberTaperedSection : ICloneable
    {
        /// <summary>Unique section name used to identify the cross-section.</summary>
        string Name { get; }

        /// <summary>Gross cross-sectional area at relative location <paramref name="relativeLocation"/>, in square metre.</summary>
        double A(double relativeLocation);

        /// <summary>Section second moment of area about the local Y axis at <paramref name="relativeLocation"/>, in metre^4.</summary>
        double Iy(double relativeLocation);

        /// <summary>Section second moment of area about the local Z axis at <paramref name="relativeLocation"/>, in metre^4.</summary>
        double Iz(double relativeLocation);

        /// <summary>Section elastic section modulus about the local Y axis at <paramref name="relativeLocation"/>, in metre^3.</summary>
        double Wely(double relativeLocation);

        /// <summary>Section elastic section modulus about the local Z axis at <paramref name="relativeLocation"/>, in metre^3.</summary>
        double Welz(double relativeLocation);

        /// <summary>Section torsional moment of inertia at <paramref name="relativeLocation"/>, in metre^4.</summary>
        double It(double relativeLocation);

        /// <summary>Section depth along the Y axis at <paramref name="relativeLocation"/>, in metre.</summary>
        double Depth(double relativeLocation);

        /// <summary>Effective shear area along the Y axis at <paramref name="relativeLocation"/>, in metre^2.</summary>
        double AyShear(double relativeLocation);

        /// <summary>Effective shear area along the Z axis at <paramref name="relativeLocation"/>, in metre^2.</summary>
        double AzShear(double relativeLocation);

        /// <summary>Local Y / Z coordinate of the geometric centre of the section.</summary>
        Coordinate CenterCoordinate { get; }

        /// <summary>Radius of gyration about the local Y axis at
        /// <paramref name="relativeLocation"/>, in metre.</summary>
        double iy(double relativeLocation) => Math.Sqrt(Iy(relativeLocation) / A(relativeLocation));

        /// <summary>Radius of gyration about the local Z axis at
        /// <paramref name="relativeLocation"/>, in metre.</summary>
        double iz(double relativeLocation) => Math.Sqrt(Iz(relativeLocation) / A(relativeLocation));

        /// <summary>
        /// Returns a section object for a single location along the taper.
        /// </summary>
        ITimberSection GetSection(double relativeLocation);
    }
    /// <summary>
    /// Display helpers for an <see cref="ITimberTaperedSection"/>, producing a list of
    /// (parameter, value) rows at a specified relative location with unit-converted values.
    /// </summary>
    public static class ITimberTaperedSectionExtensions
    {
        /// <summary>Builds the parameter/value rows of the section at
        /// relative location <paramref name="relativeLocation"/>.</summary>
        public static List<(string parameter, string value)> GetSectionParemeters(this ITimberTaperedSection timberSection, double relativeLocation, IUnitConverter<Lenght> geometryConverter, IUnitConverter<Area> areaConverter, IUnitConverter<Volume> sectionModulusConverter, IUnitConverter<SecondMomentOfArea> momentOfInertiaConverter)
        {
            // The rows are evaluated at relativeLocation, so the values change along the member
            // for a tapered section.
            List<(string parameter, string value)> retval = new List<(string parameter, string value)>();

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
            // A null section yields zero-valued rows rather than an exception.
            retval.Add(("A", areaConverter.GetDisplayString(timberSection?.A(relativeLocation) ?? 0)));
            retval.Add(("W_{el,y}", sectionModulusConverter.GetDisplayString(timberSection?.Wely(relativeLocation) ?? 0)));
            retval.Add(("W_{el,z}", sectionModulusConverter.GetDisplayString(timberSection?.Welz(relativeLocation) ?? 0)));
            retval.Add(("I_{y}", momentOfInertiaConverter.GetDisplayString(timberSection?.Iy(relativeLocation) ?? 0)));
            retval.Add(("I_{z}", momentOfInertiaConverter.GetDisplayString(timberSection?.Iz(relativeLocation) ?? 0)));
            retval.Add(("I_{tor}", momentOfInertiaConverter.GetDisplayString(timberSection?.It(relativeLocation) ?? 0)));
            return retval;
        }

        /// <summary>Returns the section's name, or the literal <c>"Invalid Section"</c> if
        /// <paramref name="timberSection"/> is null.</summary>
        public static string GetSectionName(this ITimberTaperedSection timberSection) => timberSection?.Name ?? "Invalid Section";
    }
}
