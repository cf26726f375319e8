/*
 * Extends ICalculation with the beam section under check and which kind of check it performs.
 */
using BelveZa.Library.Models;
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Interfaces;

public interface ISteelCalculation : ICalculation
{
    public BeamSection BeamSection { get; }
    public EquationType EquationType { get; }
}
