/*
 * Pairs a section with a single critical steel temperature value.
 */
namespace BelveZa.Steel.Library.Models.Interfaces;
public interface ICriticalSteelTemperature
{
    Section Section { get; }
    double CriticalTemperature { get; }
}
