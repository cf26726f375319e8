namespace BelveZa.Timber.Library.Models.Interfaces;
using BelveZa.Library.Models;

/// <summary>
/// IRelativeDeflection defines information that shall be known about the designcalculation in general.
/// </summary>
public interface IRelativeDeflectionCheck : ITimberCalculation, IDesignCalculation
{
    /// <summary>
    /// The relative deflection of the calculation
    /// </summary>
    double RelativeDeflection { get; }

    /// <summary>
    /// The permitted relative deflection
    /// </summary>
    double RelativeDeflectionLimit { get; }

    /// <summary>
    /// The factor U
    /// </summary>
    double U { get; }
}
