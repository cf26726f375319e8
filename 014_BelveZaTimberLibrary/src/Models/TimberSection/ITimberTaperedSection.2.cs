/*
 * Describes a section whose properties vary along the member: each property is a method of a
 * relative location, and GetSection returns a fixed ITimberSection at that location.
 */
using System;

namespace BelveZa.Timber.Library.Models.TimberSection
{
    /// <summary>
    /// Implementers must supply Clone from ICloneable; the interface does not say whether copies
    /// are deep.
    /// </summary>
    public interface ITimberTaperedSection : ICloneable
    {
        string Name { get; }

        double A(double relativeLocation);
        double Iy(double relativeLocation);
        double Iz(double relativeLocation);
        double Wely(double relativeLocation);
        double Welz(double relativeLocation);
        double It(double relativeLocation);
        double Depth(double relativeLocation);
        double AyShear(double relativeLocation);
        double AzShear(double relativeLocation);
        double iy(double relativeLocation);
        double iz(double relativeLocation);
        /// <summary>
        /// Besides Name, the only member taking no location, so it is one value for the whole
        /// section.
        /// </summary>
        Coordinate CenterCoordinate { get; }


        ITimberSection GetSection(double relativeLocation);
    }
}
