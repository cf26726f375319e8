/*
 * Fire settings tied to one section, from which a parameter block is built using a nullable crit
 * value, relative deflection, deflection and a unit service.
 */
using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using BelveZa.Steel.Library.Models.Settings;

namespace BelveZa.Steel.Library.Models.Interfaces;
public interface ISectionFireProperties
{
    Section Section { get; }
    FireSettings FireSettings { get; }
    ParameterBlock GetParameterBlock(double? crit, double relativeDeflection, double deflection, IUnitService unitService);
}
