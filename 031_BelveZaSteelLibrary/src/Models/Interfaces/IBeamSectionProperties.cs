/*
 * Read-only derived values for a beam section: Fy, cross-section classification, Aeff, and
 * separate Y and Z values for Weffmin and e_N.
 */
using BelveZa.Steel.Library.Enums;

namespace BelveZa.Steel.Library.Models.Interfaces;
public interface IBeamSectionProperties
{
    double Fy { get; }
    CrossSectionClassification Classification { get; }
    double Aeff { get; }
    double Weffmin_Y { get; }
    double Weffmin_Z { get; }
    double e_Ny { get; }
    double e_Nz { get; }
}
