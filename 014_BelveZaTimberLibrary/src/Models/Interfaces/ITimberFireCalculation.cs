using BelveZa.Library.Models;

namespace BelveZa.Timber.Library.Models.Interfaces;

/// <summary>
/// Base interface for the interaction 354/355 and 354/355 that include a kmod,fi 
/// </summary>
public interface ITimberFireCalculation : ITimberCalculation, IDesignCalculation
{
    /// <summary>
    /// kmodfi
    /// </summary>
    double kModfi { get; }
}
