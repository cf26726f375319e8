using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Models.Interfaces;

/// <summary>
/// Interface IBeamSection defines a beam that should be checked.
/// </summary>
public interface IBeamSection
{
    /// <summary>
    /// SectionalForce is the maximum extremes for this beam section.
    /// </summary>
    SectionalForce SectionalForce { get; }

    /// <summary>
    /// TimberSection is the cross-section that will be checked.
    /// </summary>
    ITimberSection TimberSection { get; }

    /// <summary>
    /// TimberMaterial is the material that the beam is made of.
    /// </summary>
    TimberMaterial TimberMaterial { get; }

    /// <summary>
    /// ReferenceLength designates the length around which lateral torsional buckling is determined (or equivalently).
    /// </summary>
    double ReferenceLength { get; }

    /// <summary>
    /// BeamType can be determined from the BeamSection 
    /// </summary>
    BeamType BeamType { get; }
}
