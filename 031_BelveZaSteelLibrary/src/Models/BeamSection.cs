/*
 * Holds one cross-section with its sectional forces, material and derived design values, all
 * computed on construction. The constructor takes the yield strength from the material and plate
 * thicknesses, and classifies the section for normal and fire design unless classes are passed in.
 * It builds the effective section when either class is 4, then lets the section set its
 * material-dependent parameters. Classification and ClassificationFire stay settable, so
 * SetEffectiveParameters can be called again after they change.
 */
using BelveZa.Steel.Library.Enums;
using MiviZo.Steel.Library.Models.Sections.EffectiveSections;
using BelveZa.Steel.Library.EN1993_1_5.Section4_EffectiveCrossSection;
using BelveZa.Steel.Library.Helpers;
using BelveZa.Steel.Library.EN1993_1_1.Section5_5_Classification;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_2_Classification;
using BelveZa.Steel.Material.Library.Models;
using EffectiveSection = MiviZo.Steel.Library.Models.Sections.EffectiveSections.EffectiveSection;

namespace BelveZa.Steel.Library.Models;

public class BeamSection
{
    /// <summary>
    /// One generator per instance, used only when a Class 4 effective section is needed.
    /// </summary>
    private readonly EffectiveCrossSectionGenerator _effectiveCrossSectionGenerator = new();
    public SectionalForce SectionalForce { get; }
    public Section Section { get; }
    public SteelMaterial Material { get; }
    public double Fy { get; }
    public double ReferenceLength { get; } = double.NaN; // For effective section calculation
    public BeamType BeamType { get; } = BeamType.Unknown; // Beam type for SLS deflection
    public CrossSectionClassification Classification { get; set; }
    public CrossSectionClassification ClassificationFire { get; set; }
    public IEffectiveSection EffectiveSection { get; set; } = null;
    public double Aeff { get; set; } = double.NaN;       // Effective area cm2
    public double Weffmin_Y { get; set; } = double.NaN;  // Effective section modulus, y, for class 3 and 4.
    public double Weffmin_Z { get; private set; } = double.NaN; // Effective section modulus, z, for class 3 and 4.
    public double e_Ny { get; private set; } = double.NaN;      // Eccentricity of y due to effective cross section
    public double e_Nz { get; private set; } = double.NaN;      // Eccentricity of z due to effective cross section

    public BeamSection(SectionalForce sectionalForce,
        Section section,
        SteelMaterial material,
        double referenceLength = double.NaN,
        BeamType beamType = BeamType.Unknown, 
        CrossSectionClassification classification = CrossSectionClassification.Unknown,
        CrossSectionClassification classificationFire = CrossSectionClassification.Unknown)
    {
        SectionalForce = sectionalForce;
        Section = section;
        Material = material;
        ReferenceLength = referenceLength;
        BeamType = beamType;
        // Section and its SteelSection must be non-null here, unlike the null-conditional reads
        // used for classification below.
        List<double> thicknesses = SteelMaterialHelpers.GetThicknesses(Section.SteelSection);
        Fy = SteelMaterialHelpers.GetFy(thicknesses, Material);

        // Unknown means "not supplied": a class given by the caller replaces the classification
        // computed from panels, material and forces.
        if (classification == CrossSectionClassification.Unknown)
        {
            Classification = new Section5_5().GetClassification(section?.SteelSection?.SubPanels, Material, SectionalForce);
        }
        else
        {
            Classification = classification;
        }

        if (classificationFire == CrossSectionClassification.Unknown)
        { 
            ClassificationFire = new Section4_2_2().GetClassification(section?.SteelSection?.SubPanels, Material, SectionalForce);
        }
        else
        {
            ClassificationFire = classificationFire;
        }
        
        SetEffectiveParameters();
        Section.SetSectionParameters(Material);
    }

    /// <summary>
    /// Works only for Class 4 in either design situation. Otherwise Aeff, Weffmin_Y, Weffmin_Z,
    /// e_Ny and e_Nz keep their current values, which are NaN unless set earlier; a repeat call
    /// after a class change does not clear them.
    /// </summary>
    public void SetEffectiveParameters()
    {
        if (Classification == CrossSectionClassification.Class4 || ClassificationFire == CrossSectionClassification.Class4)
        {
            // The effective section follows the axial force and both bending moments; the last
            // argument is fixed at zero.
            EffectiveSection = _effectiveCrossSectionGenerator.Get(Section.SteelSection, Material, SectionalForce.NEd, SectionalForce.MyEd, SectionalForce.MzEd, 0.0);
            if (EffectiveSection != null)
            {
                Aeff = EffectiveSection.A;
                Weffmin_Y = EffectiveSection.W_ely;
                Weffmin_Z = EffectiveSection.W_elz;
                // Only the concrete EffectiveSection type carries eccentricities; other
                // IEffectiveSection results leave e_Ny and e_Nz unchanged.
                if (EffectiveSection is EffectiveSection effectiveSection)
                {
                    e_Ny = effectiveSection.eNy;
                    e_Nz = effectiveSection.eNz;
                }
            }
        }
    }
}
