/*
 * Section calculator that reports its equation type and builds an equation block from a unit
 * service. The critical element, x display and load combination name are optional and may be null.
 */
using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Interfaces;
public interface IImperfectionAmplitude : ISectionCalculator
{
    EquationType EquationType { get; }

    EquationBlock GetEquationBlock(IUnitService unitService, string? criticalElement = null, string? xDisplay = null, string? loadCombinationName = null);
}
