/*
 * Steel design calculation that exposes a relative deflection, its limit and a U value.
 */
using BelveZa.Library.Models;

namespace BelveZa.Steel.Library.Models.Interfaces;
public interface IRelativeDeflectionCheck : ISteelCalculation, IDesignCalculation
{
    double RelativeDeflection { get; }
    double RelativeDeflectionLimit { get; }
    double U { get; }
}
