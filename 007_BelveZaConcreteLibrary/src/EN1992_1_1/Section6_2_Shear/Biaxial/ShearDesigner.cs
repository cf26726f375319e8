/*
 * Builds the EN 1992-1-1 shear checks for a set of beam sections and picks the family of results
 * that governs. AllShearCalculations is filled lazily on first read. Sections chosen by
 * GetRelevantBeamSectionsForV2 get stirrup-resistance checks selected by Vy2/Vz2. Every section
 * then gets concrete-strut checks (if shear reinforced) and checks without shear reinforcement,
 * selected by VyEd/VzEd. RelevantShearCalculations splits that list by EquationNo into two
 * families and returns one whole family or an empty list. Each check is created through a
 * protected virtual factory method, so a subclass can swap calculation types without touching the
 * selection logic.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial;

internal class ShearDesigner
{
    internal ShearDesigner(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, DesignSettings designSettings)
    {
        // The list is stored by reference, not copied.
        BeamSections = beamSections;
        DesignFactors = designFactors;
        DesignSettings = designSettings;
    }

    protected List<BeamSection> BeamSections { get; }
    protected IConcreteDesignFactors DesignFactors { get; }
    protected DesignSettings DesignSettings { get; }

    /// <summary>
    /// Built once on first read and never rebuilt, so changes to BeamSections or their forces after
    /// that first read do not reach the cached checks.
    /// </summary>
    List<IConcreteCalculation>? _allShearCalculations = null;
    internal List<IConcreteCalculation> AllShearCalculations { get { _allShearCalculations ??= GetAllShearCalculations(); return _allShearCalculations; } }

    List<IConcreteCalculation>? _relevantShearCalculations = null;
    /// <summary>
    /// Reading this also forces AllShearCalculations to be built, so the first access of either
    /// property runs every calculation.
    /// </summary>
    internal List<IConcreteCalculation> RelevantShearCalculations { get { _relevantShearCalculations ??= GetRelevantCalculations(); return _relevantShearCalculations; } }


    /// <summary>
    /// Result order is all stirrup-resistance checks first, then, for each section, its
    /// concrete-strut check followed by its without-stirrups check. The LINQ filters in
    /// GetRelevantCalculations keep this order.
    /// </summary>
    private List<IConcreteCalculation> GetAllShearCalculations()
    {
        List<IConcreteCalculation> result = new();

        //6.2.3 (2) * See the last paragraph in EN_1992-2_2005 / NA - 2011 before the document is closed
        List<BeamSection> beamSectionsWithV = GetRelevantBeamSectionsForV2(BeamSections);

        //Calculation of shear strength of concrete (EN 1992-1-1 6.2.3)
        foreach (BeamSection beamSection in beamSectionsWithV)
        {
            // Unreinforced sections get no stirrup-resistance check and are covered only by the
            // 6.2.2 checks in the second loop.
            if (beamSection.ConcreteSection.IsShearReinforced())
            {
                // This loop selects by Vy2/Vz2, while the second loop uses VyEd/VzEd, so the two
                // loops can classify the same section differently.
                if (beamSection.SectionalForce.Vy2 != 0 && beamSection.SectionalForce.Vz2 == 0)
                {
                    result.Add(GetSection6_2_3_WithStirrups_YAxis(beamSection));
                }
                else if (beamSection.SectionalForce.Vz2 != 0 && beamSection.SectionalForce.Vy2 == 0)
                {
                    result.Add(GetSection6_2_3_WithStirrups_ZAxis(beamSection));
                }
                else if (beamSection.SectionalForce.Vz2 != 0 && beamSection.SectionalForce.Vy2 != 0)
                {
                    result.Add(GetSection6_2_3_WithStirrups_BiaxialShear(beamSection));
                }
                else
                {
                    // Reached when Vy2 and Vz2 are both zero, which happens only for the fallback
                    // first section from GetRelevantBeamSectionsForV2; the Z-axis check then
                    // serves as the default.
                    result.Add(GetSection6_2_3_WithStirrups_ZAxis(beamSection));
                }
            }
        }


        // This loop walks every section, not the filtered list, and selects by the design forces
        // VyEd/VzEd.
        foreach (BeamSection beamSection in BeamSections)
        {
            if (beamSection.ConcreteSection.IsShearReinforced() == true)
            {
                if (beamSection.SectionalForce.VyEd != 0 && beamSection.SectionalForce.VzEd == 0)
                {
                    result.Add(GetSection6_2_3_WithStirrupsConcrete_YAxis(beamSection));
                }
                else if (beamSection.SectionalForce.VyEd == 0 && beamSection.SectionalForce.VzEd != 0)
                {
                    result.Add(GetSection6_2_3_WithStirrupsConcrete_ZAxis(beamSection));
                }
                else if (beamSection.SectionalForce.VyEd != 0 && beamSection.SectionalForce.VzEd != 0)
                {
                    // A section with both VyEd and VzEd zero gets no concrete-strut check.
                    result.Add(GetSection6_2_3_WithStirrupsConcrete_BiaxialShear(beamSection));
                }
            }

            // As a result, the without-stirrups checks are added for every section with a nonzero
            // VyEd or VzEd, reinforced or not, so both families can hold entries for the same
            // section.
            bool useSection6_2_2 = true;

            if (useSection6_2_2)
            {
                //6.2.2 Members not requiring design shear reinforcement
                if (beamSection.SectionalForce.VyEd != 0 && beamSection.SectionalForce.VzEd == 0)
                {
                    result.Add(GetSection6_2_2_WithoutStirrups_YAxis(beamSection));
                }
                else if (beamSection.SectionalForce.VyEd == 0 && beamSection.SectionalForce.VzEd != 0)
                {
                    result.Add(GetSection6_2_2_WithoutStirrups_ZAxis(beamSection));
                }
                else if (beamSection.SectionalForce.VyEd != 0 && beamSection.SectionalForce.VzEd != 0)
                {
                    result.Add(GetSection6_2_2_WithoutStirrups_BiaxialShear(beamSection));
                }
            }
        }

        return result;
    }



    /// <summary>
    /// Returns one whole family, never a mix. Example: stirrup family 0.8, without-stirrups 0.9 →
    /// the first test fails (0.8 &lt; 0.9) and the second passes (0.9 &gt; 0.8), so the 6.2.2
    /// checks are returned. With 0.7 and 0.7 the stirrup family wins through its &gt;= test.
    /// </summary>
    private List<IConcreteCalculation> GetRelevantCalculations()
    {
        if (AllShearCalculations != null && AllShearCalculations.Any())
        {
            // 1030 is the default EquationNo of Section6_2_3_WithStirrups_Base and 1031 that of
            // the concrete-strut checks, so stirrup-resistance and strut checks share this family.
            List<IConcreteCalculation> Section6_2_3_WithStirrups_checks = AllShearCalculations
                .Where(item => item.EquationNo == 1030 || item.EquationNo == 1031 || item.EquationNo == 3030 || item.EquationNo == 3031).ToList();

            List<IConcreteCalculation> Section6_2_2_WithoutStirrups_checks = AllShearCalculations.Where(item => item.EquationNo == 1032 || item.EquationNo == 3032).ToList();

            // Both values come from the GetUtilization extension; NaN results are handled
            // explicitly by the two tests below.
            double maxUtilizationWithStirrups = Section6_2_3_WithStirrups_checks.GetUtilization();
            double maxUtilizationWithoutStirrups = Section6_2_2_WithoutStirrups_checks.GetUtilization();

            //Section 6.2.3 Members requiring design shear reinforcement
            if (IsWithStirrupsChecksRelevant(Section6_2_3_WithStirrups_checks, Section6_2_2_WithoutStirrups_checks, maxUtilizationWithStirrups, maxUtilizationWithoutStirrups))
            {
                return Section6_2_3_WithStirrups_checks;
            }

            //Section 6.2.2 Members not requiring design shear reinforcement
            if (IsWithoutStirrupsChecksRelevant(Section6_2_3_WithStirrups_checks, Section6_2_2_WithoutStirrups_checks, maxUtilizationWithStirrups, maxUtilizationWithoutStirrups))
            {
                return Section6_2_2_WithoutStirrups_checks;
            }
        }

        // Reached only when AllShearCalculations is empty or both filtered families are empty. If
        // either family has entries, one of the two tests above returns true.
        return new List<IConcreteCalculation>();
    }

    /// <summary>
    /// Returns the sections with a nonzero Vz2 or Vy2. If none qualify but some section has a
    /// nonzero VyEd or VzEd, only the first section is returned, whatever its own forces. Example:
    /// three sections, all with Vy2 = Vz2 = 0, the third with VzEd = 10 → result is the first
    /// section alone. An empty input gives an empty list, because TrueForAll is true on an empty
    /// list and First is never reached.
    /// </summary>
    internal static List<BeamSection> GetRelevantBeamSectionsForV2(List<BeamSection> beamSections)
    {
        List<BeamSection> relevantBeamSections = beamSections.FindAll(item => item.SectionalForce.Vz2 != 0.0 || item.SectionalForce.Vy2 != 0);

        if (relevantBeamSections.Count == 0)
        {
            if (!beamSections.TrueForAll(item => item.SectionalForce.VzEd == 0.0 && item.SectionalForce.VyEd == 0.0))
            {
                relevantBeamSections.Add(beamSections.First());
            }
        }

        return relevantBeamSections;
    }

    /// <summary>
    /// The stirrup family is chosen if its utilisation is higher or equal, or if it is NaN while the other
    /// is not, or if the other family is empty. When both are NaN the stirrup family wins, because
    /// it is tested first in GetRelevantCalculations.
    /// </summary>
    private bool IsWithStirrupsChecksRelevant(List<IConcreteCalculation>? Section6_2_3_WithStirrups_checks, List<IConcreteCalculation>? Section6_2_2_WithoutStirrups_checks, double maxUtilizationWithStirrups, double maxUtilizationWithoutStirrups)
    {
        if (Section6_2_3_WithStirrups_checks == null) return false;
        if (!Section6_2_3_WithStirrups_checks.Any()) return false;
        // A NaN on either side makes this comparison false, so NaN cases fall through to the tests
        // below.
        if (maxUtilizationWithStirrups >= maxUtilizationWithoutStirrups) return true;
        if (double.IsNaN(maxUtilizationWithStirrups) && !double.IsNaN(maxUtilizationWithoutStirrups)) return true;
        // An empty without-stirrups family hands the choice to the stirrup checks, whatever the
        // numbers.
        if (Section6_2_2_WithoutStirrups_checks == null || !Section6_2_2_WithoutStirrups_checks.Any()) return true;
        if (double.IsNaN(maxUtilizationWithStirrups) && double.IsNaN(maxUtilizationWithoutStirrups))
        {
            if (Section6_2_3_WithStirrups_checks.Any()) return true;
        }
        return false;
    }
    /// <summary>
    /// Mirrors IsWithStirrupsChecksRelevant. On equal, non-NaN utilisations the stirrup family is
    /// chosen first in GetRelevantCalculations.
    /// </summary>
    private bool IsWithoutStirrupsChecksRelevant(List<IConcreteCalculation>? Section6_2_3_WithStirrups_checks, List<IConcreteCalculation>? Section6_2_2_WithoutStirrups_checks, double maxUtilizationWithStirrups, double maxUtilizationWithoutStirrups)
    {
        if (Section6_2_2_WithoutStirrups_checks == null) return false;
        if (!Section6_2_2_WithoutStirrups_checks.Any()) return false;
        if (maxUtilizationWithoutStirrups > maxUtilizationWithStirrups) return true;
        // Example: stirrup family 0.5, without-stirrups NaN → the stirrup test returned false, and
        // this line returns true, so the NaN family is chosen.
        if (double.IsNaN(maxUtilizationWithoutStirrups) && !double.IsNaN(maxUtilizationWithStirrups)) return true;
        if (Section6_2_3_WithStirrups_checks == null || !Section6_2_3_WithStirrups_checks.Any()) return true;
        if (double.IsNaN(maxUtilizationWithStirrups) && double.IsNaN(maxUtilizationWithoutStirrups))
        {
            if (Section6_2_2_WithoutStirrups_checks.Any()) return true;
        }
        return false;
    }



    /// <summary>
    /// The stirrup-resistance factories pass only the section and factors. The concrete-strut
    /// factories also pass DesignSettings.DesignCode, which supplies the code-dependent Eq. 6.9.
    /// </summary>
    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrups_YAxis(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrups_YAxis(beamSection, DesignFactors);
    }

    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrups_ZAxis(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrups_ZAxis(beamSection, DesignFactors);
    }

    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrups_BiaxialShear(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrups_BiaxialShear(beamSection, DesignFactors);
    }

    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_YAxis(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrupsConcrete_YAxis(beamSection, DesignFactors, DesignSettings.DesignCode);
    }

    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_ZAxis(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrupsConcrete_ZAxis(beamSection, DesignFactors, DesignSettings.DesignCode);
    }
    protected virtual IConcreteCalculation GetSection6_2_3_WithStirrupsConcrete_BiaxialShear(BeamSection beamSection)
    {
        return new Section6_2_3_WithStirrupsConcrete_BiaxialShear(beamSection, DesignFactors, DesignSettings.DesignCode);
    }
    /// <summary>
    /// The single-axis 6.2.2 checks come from DesignSettings.DesignCode, while the biaxial one
    /// below is always built as Section6_2_2_WithoutStirrups_BiaxialShear.
    /// </summary>
    protected virtual IConcreteCalculation GetSection6_2_2_WithoutStirrups_YAxis(BeamSection beamSection)
    {
        return DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_YAxis(beamSection, DesignFactors, DesignSettings);
    }

    protected virtual IConcreteCalculation GetSection6_2_2_WithoutStirrups_ZAxis(BeamSection beamSection)
    {
        return DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_ZAxis(beamSection, DesignFactors, DesignSettings);
    }

    protected virtual IConcreteCalculation GetSection6_2_2_WithoutStirrups_BiaxialShear(BeamSection beamSection)
    {
        return new Section6_2_2_WithoutStirrups_BiaxialShear(beamSection, DesignFactors, DesignSettings);
    }

}
