/*
 * Converts a steel column and its sectional forces from the solver's own types into the steel
 * library's beam sections, design settings and beam parameters, then runs the library's designer
 * for one chosen kind of check. Each Check method follows the same path: it builds one beam
 * section per sectional force, builds design settings, builds beam parameters, constructs the
 * designer with flags that select the check, and calls Calculate before returning it. Design
 * settings always include fire settings, so every check needs the column's fire settings to be a
 * temperature-based or time-based kind. The resolved cross section is cached on first use and
 * shared by every later call. Designers from several load combinations can then be gathered into
 * one collection and handed to a section checker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Steel.Library;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Results.Steel;
using System.ComponentModel;
using BelveZa.Steel.Library.Services;
using BelveZa.Steel.Library.Enums;
using SectionalForce = DaldaVo.Solver.Models.Results.SectionalForce;
using FireTemperatureSettings = DaldaVo.Solver.Models.Settings.FireTemperatureSettings;
using FireTimeSettings = DaldaVo.Solver.Models.Settings.FireTimeSettings;

namespace DaldaVo.Solver.Adapters;

/// <summary>
/// Holds one column for its whole life and keeps a lazily resolved library cross section alongside
/// it.
/// </summary>
internal class BelveZaSteelAdapter
{
    /// <summary>
    /// A null column is rejected here, so every later member can read Column and its settings
    /// without a null check.
    /// </summary>
    internal BelveZaSteelAdapter(SteelColumn column)
    {
        Column = column ?? throw new ArgumentNullException(nameof(column));
    }

    internal SteelColumn Column { get; }

    /// <summary>
    /// Null until GetSection first runs, then reused. It is never reset, so the section resolved on
    /// first use is the one every later beam section and fire calculation gets.
    /// </summary>
    private Section? CrossSection { get; set; }

    #region <fire>

    /// <summary>
    /// Returns the kE_Theta value from fire section properties built from the cached section and
    /// the converted fire settings. It throws through GetFireSettings when the column's fire
    /// settings are neither kind handled there.
    /// </summary>
    internal double GetReductionFactorForYoungsModuluesDueToFire()
    {
        var fireSectionProperties = GetFireSectionProperties();

        var reductionFactor = fireSectionProperties.kE_Theta;

        return reductionFactor;
    }
    #endregion

    /// <summary>
    /// The critical values are forwarded by name to GetBeamParameters, whose parameter order
    /// differs from this method's. Only checkULS is switched on here.
    /// </summary>
    internal BelveZaer CheckULS(IEnumerable<SectionalForce> sectionalForces, double criticalBendingMoment, double criticalTwistingForce, double criticalTwistingFlexuralForce, double strongAxisCriticalForce, double weakAxisCriticalForce, double criticalLoadFactor)
    {
        var beamSections = GetBeamSections(sectionalForces);
        var designSettings = GetDesignSettings();
        var beamParameters = GetBeamParameters(criticalBendingMoment: criticalBendingMoment, criticalTwistingForce: criticalTwistingForce, criticalTwistingFlexuralForce: criticalTwistingFlexuralForce, strongAxisCriticalForce: strongAxisCriticalForce, weakAxisCriticalForce: weakAxisCriticalForce, criticalLoadFactor: criticalLoadFactor);
        var designer = new BelveZaer(beamSections, designSettings, beamParameters, checkULS: true);
        designer.Calculate();
        return designer;
    }

    /// <summary>
    /// Beam parameters are built with no arguments, so every critical value stays NaN. The
    /// deflection limit goes into the SLS settings for both axes. When checkDeflection is false, no
    /// check flag is passed to the designer at all.
    /// </summary>
    internal BelveZaer CheckSLS(IEnumerable<SectionalForce> sectionalForces, double deflectionLimit, bool checkDeflection)
    {
        var beamSections = GetBeamSections(sectionalForces);
        var designSettings = GetDesignSettings(deflectionLimit: deflectionLimit);
        var beamParameters = GetBeamParameters();
        var designer = new BelveZaer(beamSections, designSettings, beamParameters, checkSLS_U: checkDeflection);
        designer.Calculate();
        return designer;
    }

    /// <summary>
    /// Identical to CheckULS except that the designer is told to run the ALS check. For that check
    /// all three partial factors come from GammaMFireALS through GetALSSettings.
    /// </summary>
    internal BelveZaer CheckALS(IEnumerable<SectionalForce> sectionalForces, double criticalBendingMoment, double criticalTwistingForce, double criticalTwistingFlexuralForce, double strongAxisCriticalForce, double weakAxisCriticalForce, double criticalLoadFactor)
    {
        var beamSections = GetBeamSections(sectionalForces);
        var designSettings = GetDesignSettings();
        var beamParameters = GetBeamParameters(criticalBendingMoment: criticalBendingMoment, criticalTwistingForce: criticalTwistingForce, criticalTwistingFlexuralForce: criticalTwistingFlexuralForce, strongAxisCriticalForce: strongAxisCriticalForce, weakAxisCriticalForce: weakAxisCriticalForce, criticalLoadFactor: criticalLoadFactor);
        var designer = new BelveZaer(beamSections, designSettings, beamParameters, checkALS: true);
        designer.Calculate();
        return designer;
    }

    /// <summary>
    /// Identical to CheckULS except for the checkFire flag. The fire behaviour comes from the fire
    /// settings that GetDesignSettings always includes.
    /// </summary>
    internal BelveZaer CheckFire(IEnumerable<SectionalForce> sectionalForces, double criticalBendingMoment, double criticalTwistingForce, double criticalTwistingFlexuralForce, double strongAxisCriticalForce, double weakAxisCriticalForce, double criticalLoadFactor)
    {
        var beamSections = GetBeamSections(sectionalForces);
        var designSettings = GetDesignSettings();
        var beamParameters = GetBeamParameters(criticalBendingMoment: criticalBendingMoment, criticalTwistingForce: criticalTwistingForce, criticalTwistingFlexuralForce: criticalTwistingFlexuralForce, strongAxisCriticalForce: strongAxisCriticalForce, weakAxisCriticalForce: weakAxisCriticalForce, criticalLoadFactor: criticalLoadFactor);
        var designer = new BelveZaer(beamSections, designSettings, beamParameters, checkFire: true);
        designer.Calculate();
        return designer;
    }

    /// <summary>
    /// No deflection limit is passed, so when checkDeflection is true the SLS settings use the 0.01
    /// default from GetSLSSettings rather than a caller-given limit.
    /// </summary>
    internal BelveZaer CheckULSAndDeflection(IEnumerable<SectionalForce> sectionalForces, double criticalBendingMoment, double criticalTwistingForce, double criticalTwistingFlexuralForce, double strongAxisCriticalForce, double weakAxisCriticalForce, double criticalLoadFactor, bool checkDeflection)
    {
        var beamSections = GetBeamSections(sectionalForces);

        var designSettings = GetDesignSettings();

        var beamParameters = GetBeamParameters(criticalBendingMoment: criticalBendingMoment,
                                               criticalTwistingForce: criticalTwistingForce,
                                               criticalTwistingFlexuralForce: criticalTwistingFlexuralForce,
                                               strongAxisCriticalForce: strongAxisCriticalForce,
                                               weakAxisCriticalForce: weakAxisCriticalForce,
                                               criticalLoadFactor: criticalLoadFactor);

        var designer = new BelveZaer(beamSections,
                                        designSettings,
                                        beamParameters,
                                        checkULS: true,
                                        checkSLS_U: checkDeflection);
        designer.Calculate();
        return designer;
    }

    /// <summary>
    /// Uses a BeamParameters from its parameterless constructor instead of GetBeamParameters, so
    /// its values are the type's own defaults and not the NaN values set there. No check flag is
    /// passed.
    /// </summary>
    internal BelveZaer CheckNothing(IEnumerable<SectionalForce> sectionalForces)
    {
        var beamSections = GetBeamSections(sectionalForces);
        var designSettings = GetDesignSettings();
        var beamParameters = new BeamParameters();
        var designer = new BelveZaer(beamSections, designSettings, beamParameters);
        designer.Calculate();
        return designer;
    }


    /// <summary>
    /// The first entry pairs the all-loads designer with a null load combination. The combination
    /// designers follow in the order ULS, SLS, ALS, fire, each paired with a new LoadCombination
    /// that carries only the result's name. The four sequences are enumerated through Concat while
    /// the loop runs.
    /// </summary>
    internal BelveZaerWithLoadCombinationsCollection GetOverAllDesiger(SteelAllLoadsResults allLoadsResult,
                                                                          IEnumerable<SteelLoadCombinationResult> ulsLoadCombinationResults,
                                                                          IEnumerable<SteelLoadCombinationResult> slsLoadCombinationResults,
                                                                          IEnumerable<SteelLoadCombinationResult> alsLoadCombinationResults,
                                                                          IEnumerable<SteelLoadCombinationResult> fireLoadCombinationResults)
    {
        var designers = new BelveZaerWithLoadCombinationsCollection();
        designers.Add(new BelveZaAndLoadCombinationModel(allLoadsResult.Designer, null));

        foreach (var loadCombinationResult in ulsLoadCombinationResults.Concat(slsLoadCombinationResults).Concat(alsLoadCombinationResults).Concat(fireLoadCombinationResults))
        {
            var loadCombination = new BelveZa.Library.Models.LoadCombination() { Name = loadCombinationResult.Name };
            var designerWithLoadCombinationModel = new BelveZaAndLoadCombinationModel(loadCombinationResult.Designer, loadCombination);
            designers.Add(designerWithLoadCombinationModel);
        }
        return designers;
    }

    /// <summary>
    /// Gathers each designer's beam sections in the collection's order into one list and passes it
    /// to SteelSectionChecker.Create. Neither Column nor the cached section is read here.
    /// </summary>
    internal SteelSectionChecker GetSteelSectionChecker(BelveZaerWithLoadCombinationsCollection designer)
    {
        var beamSections = new List<IEnumerable<BeamSection>>();
        foreach (var item in designer)
        {
            beamSections.Add(item.BelveZaer.BeamSections);
        }

        var checker = SteelSectionChecker.Create(beamSections);
        return checker;
    }

    #region <Fire>

    /// <summary>
    /// Rebuilt on each call. Only the Section inside it is cached, and the fire settings are
    /// converted again every time.
    /// </summary>
    private SectionFireProperties GetFireSectionProperties()
    {
        var section = GetSection();
        var fireSettings = GetFireSettings();
        var sectionFireProperties = new SectionFireProperties(section, fireSettings);
        return sectionFireProperties;
    }
    #endregion

    #region <Model to BelveZa.Library>
    private Section GetSection()
    {
        // Resolves Column.Section through the library only the first time. Later calls return the
        // same instance even if called from different checks.
        CrossSection ??= Section.GetSection(Column.Section);
        return CrossSection;
    }

    /// <summary>
    /// Dispatches on the runtime type of Column.FireSettings. A null value or any other type ends
    /// in the general Exception below, so every caller of GetDesignSettings depends on this
    /// succeeding.
    /// </summary>
    private BelveZa.Steel.Library.Models.Settings.FireSettings GetFireSettings()
    {
        if (Column.FireSettings is FireTemperatureSettings fireTemperatureSettings)
        {
            return GetFireSettingsFromTemperature(fireTemperatureSettings);
        }
        else if (Column.FireSettings is FireTimeSettings fireTimeSettings)
        {
            return GetFireSettingsFromTime(fireTimeSettings);
        }
        else
        {
            throw new Exception($"The type '{Column.FireSettings}' is not valid");
        }
    }

    private BelveZa.Steel.Library.Models.Settings.FireSettings GetFireSettingsFromTemperature(FireTemperatureSettings fireTemperatureSettings)
    {
        // The sides are passed positionally as left, bottom, right, top, which differs from the
        // usual top/right/bottom/left reading order; keep this order if the constructor call is
        // edited. The member is never boxed, so exposure comes only from the four side flags.
        var fireExposure = new FireExposure(steelMemberBoxed: false, fireTemperatureSettings.LeftSideIsFireExposed, fireTemperatureSettings.BottomIsFireExposed, fireTemperatureSettings.RightSideIsFireExposed, fireTemperatureSettings.TopIsFireExposed);

        // The fire partial factor reuses GammaMFireALS, the same value GetALSSettings puts in all
        // three ALS factors.
        var fireSettings = new BelveZa.Steel.Library.Models.Settings.FireTemperatureSettings(gammaMFi: Column.DesignSettings.GammaMFireALS,
                                                                                                                          fireTemperature: fireTemperatureSettings.FireTemperature,
                                                                                                                          fireExposure: fireExposure);
        return fireSettings;
    }

    private BelveZa.Steel.Library.Models.Settings.FireSettings GetFireSettingsFromTime(FireTimeSettings fireTimeSettings)
    {
        // Passes the sides in the same left, bottom, right, top order as the temperature-based
        // variant.
        var fireExposure = new FireExposure(steelMemberBoxed: false, fireTimeSettings.LeftSideIsFireExposed, fireTimeSettings.BottomIsFireExposed, fireTimeSettings.RightSideIsFireExposed, fireTimeSettings.TopIsFireExposed);

        // Unlike the temperature-based settings, the time-based settings also need a fire curve,
        // taken from the column's design settings.
        var fireSettings = new BelveZa.Steel.Library.Models.Settings.FireTimeSettings(gammaMFi: Column.DesignSettings.GammaMFireALS,
                                                fireTime: fireTimeSettings.FireTime,
                                                fireExposure: fireExposure,
                                                fireType: GetFireType());
        return fireSettings;
    }

    /// <summary>
    /// Only the standard and external fire types map to library curves. Any other value throws,
    /// which also breaks every time-based fire conversion.
    /// </summary>
    private BelveZa.Steel.Library.Enums.FireType GetFireType()
    {
        return Column.DesignSettings.FireType switch
        {
            Enums.FireType.StandardFire => BelveZa.Steel.Library.Enums.FireType.StandardTemperatureCurve,
            Enums.FireType.ExternalFire => BelveZa.Steel.Library.Enums.FireType.ExternalFireCurve,
            _ => throw new Exception("Unable to convert fire type"),
        };
    }

    /// <summary>
    /// Produces one beam section per sectional force in input order, and an empty list for an empty
    /// sequence. Every section shares the one cached cross section.
    /// </summary>
    private List<BeamSection> GetBeamSections(IEnumerable<SectionalForce> sectionalForces)
    {
        var beamSections = new List<BeamSection>();
        foreach (var sectionalForce in sectionalForces)
        {
            var beamSection = GetBeamSection(sectionalForce);
            beamSections.Add(beamSection);
        }

        return beamSections;
    }

    private BeamSection GetBeamSection(SectionalForce sectionalForce)
    {
        // The column picks the reference length and beam type for each force separately, so
        // sections of one column can carry different lengths and types.
        var (referenceLength, beamType) = Column.GetReferenceLengthAndBeamType(sectionalForce);

        var section = GetSection();
        var sf = GetSectionalForce(sectionalForce);
        // The classification is passed as Unknown, so the section class is not fixed by this
        // adapter.
        var beamSection = new BeamSection(sf, section, Column.SteelGrade, referenceLength, GetBeamType(beamType), CrossSectionClassification.Unknown);
        return beamSection;
    }

    private BelveZa.Steel.Library.Models.SectionalForce GetSectionalForce(SectionalForce sectionalForce)
    {
        // The library constructor is positional. Weak-axis shear comes before strong-axis shear,
        // strong-axis moment before weak-axis moment, and weak-axis deflection before strong-axis
        // deflection. The fifth argument is passed as 0.0, so no value from the solver's force
        // reaches that position. Reordering arguments here would swap axes silently.
        var sf = new BelveZa.Steel.Library.Models.SectionalForce(sectionalForce.Location,
                                                                     sectionalForce.NormalForce,
                                                                     sectionalForce.WeakAxisShearForce,
                                                                     sectionalForce.StrongAxisShearForce,
                                                                     0.0,
                                                                     sectionalForce.StrongAxisBendingMoment,
                                                                     sectionalForce.WeakAxisBendingMoment,
                                                                     sectionalForce.WeakAxisDeflection,
                                                                     sectionalForce.StrongAxisDeflection);
        return sf;
    }

    private BelveZa.Steel.Library.Enums.BeamType GetBeamType(DaldaVo.Solver.Enums.BeamType beamType)
    {
        // One-to-one mapping of the four beam types. A value outside them, such as an undefined
        // cast integer, throws.
        BelveZa.Steel.Library.Enums.BeamType type = beamType switch
        {
            DaldaVo.Solver.Enums.BeamType.Unknown => BelveZa.Steel.Library.Enums.BeamType.Unknown,
            DaldaVo.Solver.Enums.BeamType.Beam => BelveZa.Steel.Library.Enums.BeamType.Beam,
            DaldaVo.Solver.Enums.BeamType.Cantilever => BelveZa.Steel.Library.Enums.BeamType.Cantilever,
            DaldaVo.Solver.Enums.BeamType.Ignore => BelveZa.Steel.Library.Enums.BeamType.Ignore,
            _ => throw new Exception("Unable to convert beam type"),
        };
        return type;
    }

    private BelveZa.Steel.Library.Models.Settings.DesignSettings GetDesignSettings(double? deflectionLimit = default)
    {
        // Built fresh on every check. Because fire settings are always converted, a column with
        // unhandled fire settings or an unmappable fire type fails even for ULS or SLS checks.
        var designSettings = new BelveZa.Steel.Library.Models.Settings.DesignSettings(ulsSettings: GetULSSettings(),
                                                                                         alsSettings: GetALSSettings(),
                                                                                         designCode: GetDesignCode(),
                                                                                         fireSettings: GetFireSettings(),
                                                                                         slsSettings: GetSLSSettings(deflectionLimit));

        return designSettings;
    }

    private BelveZa.Steel.Library.Models.Settings.ULSSettings GetULSSettings()
    {
        // GammaM0 and GammaM1 come from the column's settings, and GammaM2 is taken from the
        // selected design code, including its national annex.
        var ulsSettings = new BelveZa.Steel.Library.Models.Settings.ULSSettings(Column.DesignSettings.GammaM0, Column.DesignSettings.GammaM1, GetDesignCode().GammaM2);
        return ulsSettings;
    }

    private BelveZa.Steel.Library.Models.Settings.ALSSettings GetALSSettings()
    {
        // All three ALS partial factors are the single GammaMFireALS value from the column's
        // settings.
        var alsSettings = new BelveZa.Steel.Library.Models.Settings.ALSSettings(gammaM0: Column.DesignSettings.GammaMFireALS, gammaM1: Column.DesignSettings.GammaMFireALS, gammaM2: Column.DesignSettings.GammaMFireALS);
        return alsSettings;
    }

    private BelveZa.Steel.Library.Enums.DesignCode GetDesignCode()
    {
        // Three design codes are mapped, and any other value throws with the code's name in the
        // message.
        return Column.DesignSettings.DesignCode switch
        {
            Enums.DesignCode.EuroCode => BelveZa.Steel.Library.Enums.DesignCode.EuroCode,
            Enums.DesignCode.EuroCodeWithDanishNationalAnnex => BelveZa.Steel.Library.Enums.DesignCode.EuroCodeDKNA,
            Enums.DesignCode.EuroCodeWithSwedishNationalAnnex => BelveZa.Steel.Library.Enums.DesignCode.EuroCodeSSNA,
            _ => throw new Exception($"'{Column.DesignSettings.DesignCode}' Design code missing")
        };
    }

    private BelveZa.Steel.Library.Models.Settings.SLSSettings GetSLSSettings(double? deflectionLimit = default)
    {
        // Every check except CheckSLS leaves this null, so they all get 0.01. For example, with a
        // null limit both axes below receive 0.01.
        deflectionLimit ??= 0.01; // 0.01 = 1/100 (span length)
        // The same limit is used for both axis positions, and the third value is always NaN.
        var slsSettings = new BelveZa.Steel.Library.Models.Settings.SLSSettings((double)deflectionLimit, (double)deflectionLimit, double.NaN);
        return slsSettings;
    }

    /// <summary>
    /// Any critical value a caller leaves out stays NaN in the resulting parameters. Callers pass
    /// these by name because this order (moment, strong axis, weak axis, twisting,
    /// twisting-flexural, load factor) differs from the Check methods' order.
    /// </summary>
    private BeamParameters GetBeamParameters(double criticalBendingMoment = double.NaN, double strongAxisCriticalForce = double.NaN, double weakAxisCriticalForce = double.NaN, double criticalTwistingForce = double.NaN, double criticalTwistingFlexuralForce = double.NaN, double criticalLoadFactor = double.NaN)
    {
        var beamParameters = new BeamParameters()
        {
            AlphaCrOp = criticalLoadFactor,
            Mcr = criticalBendingMoment,
            Ncr_T = criticalTwistingForce,
            Ncr_TF = criticalTwistingFlexuralForce,
            Ncr_y = strongAxisCriticalForce,
            Ncr_z = weakAxisCriticalForce,
        };
        return beamParameters;
    }
    #endregion
}
