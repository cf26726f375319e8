/*
 * One beam section under design, giving its sectional forces, section, material, reference length
 * and beam type, with derived values grouped in Properties.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Material.Library.Models;

namespace BelveZa.Steel.Library.Models.Interfaces;
public interface IBeamSection
{
    SectionalForce SectionalForce { get; }
    Section Section { get; }
    SteelMaterial Material { get; }
    double ReferenceLength { get; }
    BeamType BeamType { get; }

    IBeamSectionProperties Properties { get; }
}
