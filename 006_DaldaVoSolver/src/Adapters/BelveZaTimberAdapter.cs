/*
 * Adapts one timber column and the solver's results for use by the BelveZa timber library. Each
 * check method converts the sectional forces into library beam sections, builds design settings
 * and beam parameters from the column, then runs a BelveZaer with a set of boolean flags. Only
 * these positional flags, and the arguments passed, differ between the checks. Solver enums are
 * translated by switch expressions that throw on any value they do not map. GetOverAllDesiger then
 * gathers the designers already computed for all loads and for each load combination into one
 * collection.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Timber;
using BelveZa.Library.Models;
using BelveZa.Timber.Library;
using BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;
using BelveZa.Timber.Library.Models.TimberSection;
using System;
using System.Collections.Generic;
using System.Linq;
using SectionalForce = DaldaVo.Solver.Models.Results.SectionalForce;
using LoadDuration = DaldaVo.Solver.Enums.LoadDuration;
using ServiceClass = BelveZa.Timber.Library.Enums.ServiceClass;
using DesignCode = BelveZa.Timber.Library.Enums.DesignCode;
using DesignSettings = BelveZa.Timber.Library.Models.Settings.DesignSettings;
using FireSettings = BelveZa.Timber.Library.Models.Settings.FireSettings;

namespace DaldaVo.Solver.Adapters
{
    /// <summary>
    /// Defines the <see cref="BelveZaTimberAdapter" />
    /// </summary>
    internal class BelveZaTimberAdapter
    {
        /// <summary>
        /// Rejects a null column, so every later member can dereference Column without checking it.
        /// </summary>
        internal BelveZaTimberAdapter(TimberColumn column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
        }

        /// <summary>
        /// Read-only after construction. All settings, the section and the material are read from
        /// here each time a check is built.
        /// </summary>
        internal TimberColumn Column
        {
            get;
        }

        /// <summary>
        /// Asks the library for a reduced cross-section built from the column's material and fire
        /// settings. If the calculator returns no reduced section, the unreduced column section is
        /// returned, so callers never receive null from this path.
        /// </summary>
        internal ITimberSection GetEffectiveFireSection()
        {
            ITimberSection rawSection = Column.Section;
            TimberMaterial timberMaterial = Column.TimberGrade;
            var fireSettings = GetFireSettings();
            rawSection.GetReducedSectionCalculator(timberMaterial, fireSettings);
            Section4_2_2Base reducedSectionMethod = rawSection.GetReducedSectionCalculator(timberMaterial, fireSettings);
            ITimberSection reducedSection = reducedSectionMethod.ReducedTimberSection;
            reducedSection ??= rawSection;
            return reducedSection;
        }

        /// <summary>
        /// Sets only the first of the five BelveZaer flags. The buckling lengths and the critical
        /// moment reach the library through BeamParameters, and the library call uses default SLS
        /// settings.
        /// </summary>
        internal BelveZaer CheckULS(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration, double criticalBendingMoment, double strongAxisBucklingLength, double weakAxisBucklingLength)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration);
            var beamParameters = GetBeamParameters(criticalBendingMoment, strongAxisBucklingLength, weakAxisBucklingLength);
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, true, false, false, false, false);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Sets only the second flag, from checkDeflection. finalDeflection is passed on as the SLS
        /// includeCreep setting. No buckling data is given, so all beam parameters stay NaN.
        /// </summary>
        internal BelveZaer CheckSLS(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration, double deflectionLimit, bool checkDeflection, bool finalDeflection, double psi2)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration, deflectionLimit, finalDeflection, psi2);
            var beamParameters = GetBeamParameters();
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, false, checkDeflection, false, false, false);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Same inputs as CheckULS, but only the fifth flag is set.
        /// </summary>
        internal BelveZaer CheckALS(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration, double criticalBendingMoment, double strongAxisBucklingLength, double weakAxisBucklingLength)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration);
            var beamParameters = GetBeamParameters(criticalBendingMoment, strongAxisBucklingLength, weakAxisBucklingLength);
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, false, false, false, false, true);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Same inputs as CheckULS, but only the fourth flag is set. The beam sections still use
        /// the column's full section, not the reduced one from GetEffectiveFireSection.
        /// </summary>
        internal BelveZaer CheckFire(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration, double criticalBendingMoment, double strongAxisBucklingLength, double weakAxisBucklingLength)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration);
            var beamParameters = GetBeamParameters(criticalBendingMoment, strongAxisBucklingLength, weakAxisBucklingLength);
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, false, false, false, true, false);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Combines the CheckULS flag with the deflection flag in one run. It uses the default SLS
        /// settings, which means a 0.01 limit, no creep and psi2 = 1.0.
        /// </summary>
        internal BelveZaer CheckULSAndDeflection(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration, double criticalBendingMoment, double strongAxisBucklingLength, double weakAxisBucklingLength, bool checkDeflection)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration);
            var beamParameters = GetBeamParameters(criticalBendingMoment, strongAxisBucklingLength, weakAxisBucklingLength);
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, true, checkDeflection, false, false, false);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Runs the library with all flags false. Sections, settings and NaN beam parameters are
        /// still built.
        /// </summary>
        internal BelveZaer CheckNothing(IEnumerable<SectionalForce> sectionalForces, LoadDuration loadDuration)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings(loadDuration);
            var beamParameters = GetBeamParameters();
            BelveZaer belveZa = new(beamSections, designSettings, beamParameters, false, false, false, false, false);
            belveZa.Calculate();
            return belveZa;
        }

        /// <summary>
        /// Builds no new designers; it only collects existing ones.
        /// </summary>
        internal BelveZaerWithLoadCombinationsCollection GetOverAllDesiger(TimberAllLoadsResults allLoadsResult, IEnumerable<TimberLoadCombinationResult> ulsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> slsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> alsLoadCombinationResults, IEnumerable<TimberLoadCombinationResult> fireLoadCombinationResults)
        {
            BelveZaerWithLoadCombinationsCollection overallDesigner = new();

            // The all-loads designer goes first and carries a null load combination, which tells
            // it apart from the per-combination entries.
            BelveZaAndLoadCombinationModel modelAllLoads = new(allLoadsResult.Designer, null);
            overallDesigner.Add(modelAllLoads);

            // Entries are added in the order ULS, SLS, ALS, then fire. Duplicates are kept, so a
            // result that appears in two lists is added twice.
            var timberLoadCombinationResults = ulsLoadCombinationResults.Concat(slsLoadCombinationResults).Concat(alsLoadCombinationResults).Concat(fireLoadCombinationResults);

            foreach (var loadCombinationResult in timberLoadCombinationResults)
            {
                // Only the name is copied into the new LoadCombination; no other combination data
                // is carried over.
                LoadCombination loadCombination = new()
                {
                    Name = loadCombinationResult.Name
                };

                BelveZaAndLoadCombinationModel model = new(loadCombinationResult.Designer, loadCombination);
                overallDesigner.Add(model);
            }

            return overallDesigner;
        }

        /// <summary>
        /// Maps the column's service class 1, 2 or 3 to the library's Class1 to Class3. Any other
        /// value throws.
        /// </summary>
        internal ServiceClass GetServiceClass()
        {
            return Column.DesignSettings.ServiceClass switch
            {
                Enums.ServiceClass.ServiceClass1 =>  BelveZa.Timber.Library.Enums.ServiceClass.Class1,
                Enums.ServiceClass.ServiceClass2 =>  BelveZa.Timber.Library.Enums.ServiceClass.Class2,
                Enums.ServiceClass.ServiceClass3 =>  BelveZa.Timber.Library.Enums.ServiceClass.Class3,
                _ => throw new Exception("Unable to convert service  class"),
            };
        }

        private FireSettings GetFireSettings()
        {
            // The fire partial factor is the same GammaMFireALS value that GetALSSettings uses.
            // The four booleans give exposure in the order left, bottom, right, top.
            FireSettings fireSettings = new(Column.FireSettings.FireTime, Column.DesignSettings.GammaMFireALS, Column.FireSettings.LeftSideIsFireExposed, Column.FireSettings.BottomIsFireExposed, Column.FireSettings.RightSideIsFireExposed, Column.FireSettings.TopIsFireExposed);
            return fireSettings;
        }

        /// <summary>
        /// Builds one beam section per sectional force, in input order. An empty sequence gives an
        /// empty list, which is still passed to the library.
        /// </summary>
        private List<BeamSection> GetBeamSections(IEnumerable<SectionalForce> sectionalForces)
        {
            List<BeamSection> beamSections = [];

            foreach (var sectionalForce in sectionalForces)
            {
                var beamSection = GetBeamSection(sectionalForce);
                beamSections.Add(beamSection);
            }
            return beamSections;
        }

        /// <summary>
        /// The reference length and beam type are worked out again for each force, from that force,
        /// so sections along one column may differ.
        /// </summary>
        private BeamSection GetBeamSection(SectionalForce sectionalForce)
        {
            (var referenceLength, var beamType) = Column.GetReferenceLengthAndBeamType(sectionalForce);

            var adaptedSectionalForce = GetSectionalForce(sectionalForce);

            // Every section uses the column's full section and timber grade.
            BeamSection beamSection = new(adaptedSectionalForce, Column.Section, Column.TimberGrade, referenceLength, GetBeamType(beamType));
            return beamSection;
        }

        /// <summary>
        /// The argument order differs from the solver model. Weak-axis shear comes before
        /// strong-axis shear, a literal 0 sits in the fifth position, then strong then weak
        /// bending, then weak then strong deflection.
        /// </summary>
        private BelveZa.Timber.Library.Models.SectionalForce GetSectionalForce(DaldaVo.Solver.Models.Results.SectionalForce sectionalForce)
        {
            BelveZa.Timber.Library.Models.SectionalForce sf = new(sectionalForce.Location, sectionalForce.NormalForce, sectionalForce.WeakAxisShearForce, sectionalForce.StrongAxisShearForce, 0, sectionalForce.StrongAxisBendingMoment, sectionalForce.WeakAxisBendingMoment, sectionalForce.WeakAxisDeflection, sectionalForce.StrongAxisDeflection);
            return sf;
        }

        /// <summary>
        /// One-to-one mapping of the four beam types; any other value throws.
        /// </summary>
        private BelveZa.Timber.Library.Enums.BeamType GetBeamType(DaldaVo.Solver.Enums.BeamType beamType)
        {
            return beamType switch
            {
                Enums.BeamType.Unknown => BelveZa.Timber.Library.Enums.BeamType.Unknown,
                Enums.BeamType.Beam => BelveZa.Timber.Library.Enums.BeamType.Beam,
                Enums.BeamType.Cantilever => BelveZa.Timber.Library.Enums.BeamType.Cantilever,
                Enums.BeamType.Ignore => BelveZa.Timber.Library.Enums.BeamType.Ignore,
                _ => throw new Exception("Unable to convert beam type"),
            };
        }

        /// <summary>
        /// The defaults serve every check except CheckSLS. For example, calling this with only a
        /// load duration gives SLS settings with limit 0.01, includeCreep false and psi2 1.0.
        /// </summary>
        private DesignSettings GetDesignSettings(LoadDuration loadDuration, double? deflectionLimit = null, bool includeCreep = false, double psi2 = 1.0)
        {
            var ulsSettings = GetULSSettings();
            var alsSettings = GetALSSettings();
            var designCode = GetDesignCode();
            var fireSettings = GetFireSettings();
            var slsSettings = GetSLSSettings(deflectionLimit, includeCreep, psi2);
            BelveZa.Timber.Library.Enums.LoadDuration timberLoadDuration = GetLoadDuration(loadDuration);
            // A fresh DesignSettings is built on every check call, so changes to the column's
            // settings between calls take effect.
            ServiceClass serviceClass = GetServiceClass();

            // The precipitation and solar radiation flag is passed straight through from the
            // column.
            DesignSettings designSettings = new(designCode, timberLoadDuration, serviceClass, ulsSettings, slsSettings, alsSettings, fireSettings, Column.DesignSettings.ExposedToPrecipitationAndSolarRadiation);
            return designSettings;
        }

        private ULSSettings GetULSSettings()
        {
            // Takes three partial factors from the column, for solid timber, glulam and LVL, in
            // that order.
            ULSSettings ulsSettings = new ULSSettings(Column.DesignSettings.GammaMSolid, Column.DesignSettings.GammaMGlulam, Column.DesignSettings.GammaMLVL);

            return ulsSettings;
        }

        private ALSSettings GetALSSettings()
        {
            // Carries only GammaMFireALS.
            ALSSettings ulsSettings = new ALSSettings(Column.DesignSettings.GammaMFireALS);

            return ulsSettings;
        }

        /// <summary>
        /// Supports the base Eurocode and the Danish and Swedish national annex variants. Any other
        /// value throws, with the value named in the message.
        /// </summary>
        private DesignCode GetDesignCode()
        {
            return Column.DesignSettings.DesignCode switch
            {
                Enums.DesignCode.EuroCode => BelveZa.Timber.Library.Enums.DesignCode.EuroCode,
                Enums.DesignCode.EuroCodeWithDanishNationalAnnex => BelveZa.Timber.Library.Enums.DesignCode.EuroCodeDKNA,
                Enums.DesignCode.EuroCodeWithSwedishNationalAnnex => BelveZa.Timber.Library.Enums.DesignCode.EuroCodeSSNA,
                _ => throw new Exception($"'{Column.DesignSettings.DesignCode}' Design code missing"),
            };
        }

        private SLSSettings GetSLSSettings(double? deflectionLimit = null, bool includeCreep = false, double psi2 = 1.0)
        {
            // A null limit becomes 0.01. The same value is passed for both limit arguments, so the
            // two deflection limits are always equal here, for example 0.01 and 0.01.
            deflectionLimit ??= 0.01;
            SLSSettings slsSettings = new(includeCreep, double.NaN, deflectionLimit.Value, deflectionLimit.Value, psi2);

            return slsSettings;
        }

        /// <summary>
        /// Maps the five load duration classes by name, including the solver's Permement to the
        /// library's Permanent. Any other value throws.
        /// </summary>
        private BelveZa.Timber.Library.Enums.LoadDuration GetLoadDuration(LoadDuration loadDuration)
        {
            return loadDuration switch
            {
                Enums.LoadDuration.Instantaneous => BelveZa.Timber.Library.Enums.LoadDuration.Instantaneous,
                Enums.LoadDuration.ShortTerm => BelveZa.Timber.Library.Enums.LoadDuration.ShortTerm,
                Enums.LoadDuration.MediumTerm => BelveZa.Timber.Library.Enums.LoadDuration.MediumTerm,
                Enums.LoadDuration.LongTerm => BelveZa.Timber.Library.Enums.LoadDuration.LongTerm,
                Enums.LoadDuration.Permement => BelveZa.Timber.Library.Enums.LoadDuration.Permanent,
                _ => throw new Exception("Unable to convert load duration"),
            };
        }

        /// <summary>
        /// Unset values stay NaN. The last four constructor arguments are always NaN, so only the
        /// critical moment and the two buckling lengths are ever supplied from here.
        /// </summary>
        private BeamParameters GetBeamParameters(double criticalBendingMoment = double.NaN, double strongAxisBucklingLength = double.NaN, double weakAxisBucklingLength = double.NaN)
        {
            BeamParameters beamParameters = new(criticalBendingMoment, strongAxisBucklingLength, weakAxisBucklingLength, double.NaN, double.NaN, double.NaN, double.NaN);
            return beamParameters;
        }
    }
}
