/*
 * Converts a solver concrete column and its sectional forces into BelveZa beam sections and design
 * settings, then builds a BelveZaer, runs Calculate on it and returns it. Every Check method takes
 * the same path: GetSectionalForces maps each solver force, GetBeamSections builds one beam
 * section per force, and GetDesignSettings assembles ULS, SLS, ALS and fire settings from the
 * column; only the check flags given to the designer differ. Designers from separate runs can be
 * gathered by GetOverAllDesiger into one collection, which GetConcreteSectionChecker uses to pick
 * a wall or column checker. The fire helpers derive the reduced section and thermal expansion
 * services from the same section, design code and fire settings.
 */
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Results.Concrete;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using DaldaVo.Solver.Settings;
using BelveZa.Library.Models;
using DesignCode = BelveZa.Concrete.Library.Enums.DesignCode;

namespace DaldaVo.Solver.Adapters
{
    /// <summary>
    /// Turns the column and its sectional forces into BelveZa beam sections and settings, then
    /// runs the chosen design checks.
    /// </summary>
    internal class BelveZaConcreteAdapter(Models.ConcreteColumn column)
    {
        /// <summary>
        /// A null column is rejected here, so every later method can read its section, settings and
        /// supports without checking.
        /// </summary>
        internal Models.ConcreteColumn Column { get; } = column ?? throw new ArgumentNullException(nameof(column));

        internal BelveZa.Concrete.Library.BelveZaer CheckULS(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            // Sections and settings are rebuilt on every call, so no state carries over between
            // checks on the same adapter.
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings();
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings, checkULS: true);
            // Calculate runs before the designer is returned, so callers receive results and not
            // an unrun designer.
            designer.Calculate();
            return designer;
        }

        /// <summary>
        /// deflectionLimit is the relative SLS deflection limit; the NaN defaults elsewhere leave the
        /// stress and crack limits unset.
        /// </summary>
        internal BelveZa.Concrete.Library.BelveZaer CheckSLS(IEnumerable<ConcreteSectionalForce> sectionalForces, double deflectionLimit, bool checkDeflection, bool checkCrackWidth, bool checkReinforcementStress, double relativeStressLimit, double crackWidthLimit)
        {
            var beamSections = GetBeamSections(sectionalForces);
            // The three limits reach only the SLS part of the settings; NaN stress and crack
            // limits pass through unchanged.
            var designSettings = GetDesignSettings(deflectionLimit, relativeStressLimit, crackWidthLimit);
            // Each SLS check is switched on by its own flag. For example, checkDeflection true
            // with the other two false runs only the deflection check, although all three limits
            // are still present in the settings.
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings, checkSLS_U: checkDeflection, checkSLS_SigmaS: checkReinforcementStress, checkSLS_Wk: checkCrackWidth);
            designer.Calculate();
            return designer;
        }

        internal BelveZa.Concrete.Library.BelveZaer CheckFire(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings();
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings, checkFire: true);
            designer.Calculate();
            return designer;
        }

        internal BelveZa.Concrete.Library.BelveZaer CheckALS(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings();
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings, checkALS: true);
            designer.Calculate();
            return designer;
        }

        internal BelveZa.Concrete.Library.BelveZaer CheckULSAndDeflection(IEnumerable<ConcreteSectionalForce> sectionalForces, bool checkDeflection)
        {
            var beamSections = GetBeamSections(sectionalForces);
            // No deflection limit is passed here, so GetSLSSettings falls back to a relative limit
            // of 0.01 for this deflection check.
            var designSettings = GetDesignSettings();
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings, checkULS: true, checkSLS_U: checkDeflection);
            designer.Calculate();
            return designer;
        }

        internal BelveZa.Concrete.Library.BelveZaer CheckNothing(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            var beamSections = GetBeamSections(sectionalForces);
            var designSettings = GetDesignSettings();
            // No check flag is passed, so the designer runs only with its own defaults.
            var designer = new BelveZa.Concrete.Library.BelveZaer(beamSections, designSettings);
            designer.Calculate();
            return designer;
        }

        internal BelveZa.Concrete.Library.Models.BelveZaerWithLoadCombinationsCollection GetOverAllDesiger(ConcreteAllLoadsResults allLoadsResult, IEnumerable<ConcreteLoadCombinationResult> ulsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> slsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> alsLoadCombinationResults, IEnumerable<ConcreteLoadCombinationResult> fireLoadCombinationResults)
        {
            // The all-loads designer is paired with null in place of a load combination and is
            // always the first entry.
            var designer = new BelveZa.Concrete.Library.Models.BelveZaerWithLoadCombinationsCollection
            {
                new(allLoadsResult.Designer, null)
            };
            // Combinations are appended in this order: ULS, SLS, ALS and fire, each group keeping
            // the order it was given in.
            var concreteLoadCombinationResults = ulsLoadCombinationResults
                .Concat(slsLoadCombinationResults)
                .Concat(alsLoadCombinationResults)
                .Concat(fireLoadCombinationResults);
            foreach (var result in concreteLoadCombinationResults)
            {
                // Each LoadCombination carries only the result's name.
                var loadCombination = new BelveZa.Concrete.Library.Models.LoadCombination()
                {
                    Name = result.Name
                };
                designer.Add(new(result.Designer, loadCombination));
            }
            return designer;
        }

        internal BelveZa.Concrete.Library.Models.ConcreteSections.IConcreteSection GetReducedFireSection()
        {
            // The design code and fire settings are the same ones the fire check uses, so the
            // reduced section matches that check.
            var concreteSection = BelveZa.Concrete.Library.Services.ReducedConcreteSectionService.GetReducedConcreteSection(Column.Section, GetDesignCode(), GetFireSettings());
            return concreteSection;
        }

        internal BelveZa.Concrete.Library.Services.ThermalExpansionServices GetThermalExpansionServices()
        {
            // Only the helpers are taken from the reduced-section service; the thermal expansion
            // services are built on them.
            var reducedConcreteSectionHelpers = BelveZa.Concrete.Library.Services.ReducedConcreteSectionService.GetReducedConcreteSectionHelpers(Column.Section, GetDesignCode(), GetFireSettings());
            var thermalExpansionServices = new BelveZa.Concrete.Library.Services.ThermalExpansionServices(reducedConcreteSectionHelpers);
            return thermalExpansionServices;
        }

        /// <summary>
        /// Chooses the wall checker when the column is marked as a wall or its section meets the
        /// library's wall geometry test; otherwise the column checker is used.
        /// </summary>
        internal BelveZa.Concrete.Library.Services.ConcreteSectionChecker.IConcreteSectionChecker GetConcreteSectionChecker(BelveZa.Concrete.Library.Models.BelveZaerWithLoadCombinationsCollection designer)
        {
            // The wall geometry test reads the beam sections held by the combined designer, not
            // the column itself.
            var results = BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionCheckerFactory.GetBeamSections(designer);
            if (Column.Wall || BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionCheckerWall.IsColumnWithWallGeometryAcc9_6_1(results))
                return BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionCheckerFactory.Create(designer, GetDesignCode(), Column.DesignSettings.GammaS, Column.DesignSettings.GammaC, BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionType.Wall);
            else
                return BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionCheckerFactory.Create(designer, GetDesignCode(), Column.DesignSettings.GammaS, Column.DesignSettings.GammaC, BelveZa.Concrete.Library.Services.ConcreteSectionChecker.ConcreteSectionType.Column);
        }

        private BelveZa.Concrete.Library.Models.Settings.SLSSettings GetSLSSettings(double? deflectionLimit = null, double relativeStressLimit = double.NaN, double crackWidthLimit = double.NaN)
        {
            // A null limit becomes a relative deflection limit of 0.01; this is the case for every
            // GetDesignSettings call made without arguments.
            deflectionLimit ??= 0.01;
            // Relative humidity is multiplied by 100, so a stored 0.7 is passed as 70; t0 is fixed
            // at 28.
            var designSettings = new BelveZa.Concrete.Library.Models.Settings.SLSSettings(
                Column.DesignSettings.RelativeHumidity * 100,
                t0: 28,
                relativeStressLimit: relativeStressLimit,
                wkLimit: crackWidthLimit,
                relativeDeflectionLimit: deflectionLimit.Value
            );
            return designSettings;
        }

        private List<BelveZa.Concrete.Library.Models.BeamSection> GetBeamSections(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            var beamSections = new List<BelveZa.Concrete.Library.Models.BeamSection>();
            // The forces are converted once and shared, so each beam section receives its own
            // force together with the full converted list.
            var designerSectionalForces = GetSectionalForces(sectionalForces);
            foreach (var sectionalForce in designerSectionalForces)
            {
                var beamsection = GetBeamSection(designerSectionalForces, sectionalForce);
                beamSections.Add(beamsection);
            }
            return beamSections;
        }

        private BelveZa.Concrete.Library.Models.BeamSection GetBeamSection(IEnumerable<BelveZa.Concrete.Library.Models.SectionalForce> sectionalForces, BelveZa.Concrete.Library.Models.SectionalForce sectionalForce)
        {
            // The two NaN slots are values the designer force does not provide; this solver force
            // exists only so the column can return reference length and beam type.
            var solverSectionalForce = new Models.Results.SectionalForce(sectionalForce.X, sectionalForce.NEd, sectionalForce.VzEd, sectionalForce.MyEd, double.NaN, sectionalForce.UzEd,
                sectionalForce.VyEd, sectionalForce.MzEd, double.NaN, sectionalForce.UyEd);
            var (beamLength, beamType) = Column.GetReferenceLengthAndBeamType(solverSectionalForce);
            var calculationLengthThetaAcc921Se = Column.GetAnchorageLengh(sectionalForce.X);
            var cotTheta = Column.CotTheta;
            // Each distance is measured in its own axis and stays NaN when that axis has no fixed
            // support.
            var distanceToStrongAxisSupport = GetStrongAxisDistanceToSupport(sectionalForce.X);
            var distanceToWeakAxisSupport = GetWeakAxisDistanceToSupport(sectionalForce.X);
            // The constructor takes the weak-axis distance before the strong-axis distance.
            var beamsection = new BelveZa.Concrete.Library.Models.BeamSection(sectionalForce, Column.Section, beamLength, GetBeamType(beamType), cotTheta, calculationLengthThetaAcc921Se, sectionalForces, distanceToWeakAxisSupport, distanceToStrongAxisSupport);
            return beamsection;
        }

        private BelveZa.Concrete.Library.Models.SectionalForce GetSectionalForce(ConcreteSectionalForce sectionalForce)
        {
            // Argument order matters: weak-axis shear comes before strong-axis shear, but
            // strong-axis moment comes before weak-axis moment, and weak-axis deflections come
            // before strong-axis ones.
            var designerSectionalForce = new BelveZa.Concrete.Library.Models.SectionalForce(
                 sectionalForce.Location,
                 sectionalForce.NormalForce,
                 sectionalForce.WeakAxisShearForce,
                 sectionalForce.StrongAxisShearForce,
                 sectionalForce.WeakAxisDesignShearForce,
                 sectionalForce.StrongAxisDesignShearForce,
                 0, // We do not use TorsionInNode in the designer => just set it to 0
                 sectionalForce.StrongAxisBendingMoment,
                 sectionalForce.WeakAxisBendingMoment,
                 sectionalForce.WeakAxisDeflection,
                 sectionalForce.StrongAxisDeflection,
                 sectionalForce.WeakAxisDeflectionFromShrinkage,
                 sectionalForce.StrongAxisDeflectionFromShrinkage
            );
            return designerSectionalForce;
        }

        private IEnumerable<BelveZa.Concrete.Library.Models.SectionalForce> GetSectionalForces(IEnumerable<ConcreteSectionalForce> sectionalForces)
        {
            var designersectionalForces = new List<BelveZa.Concrete.Library.Models.SectionalForce>();
            foreach (var sectionalForce in sectionalForces)
            {
                designersectionalForces.Add(GetSectionalForce(sectionalForce));
            }
            // The list is filled before it is returned, so enumerating it more than once in
            // GetBeamSections does not repeat the conversion.
            return designersectionalForces.AsReadOnly();
        }

        private double GetStrongAxisDistanceToSupport(double location)
        {
            var distanceToSupport = double.NaN;
            // A support counts for the strong axis only if its Z-axis deformation is fixed. For
            // supports at 0 and 3.5 and location 1.0, the result is min(1.0, 2.5) = 1.0.
            var supports = Column.Supports.Where(item => item.ZAxisDeformation.Type == Enums.SupportConditionType.Fixed);
            if (supports.Any())
            {
                distanceToSupport = supports.Min(item => Math.Abs(item.Location - location));
            }
            return distanceToSupport;
        }

        private double GetWeakAxisDistanceToSupport(double location)
        {
            var distanceToSupport = double.NaN;
            // A support counts for the weak axis only if its Y-axis deformation is fixed; with
            // none, NaN is returned.
            var supports = Column.Supports.Where(item => item.YAxisDeformation.Type == Enums.SupportConditionType.Fixed);
            if (supports.Any())
            {
                distanceToSupport = supports.Min(item => Math.Abs(item.Location - location));
            }
            return distanceToSupport;
        }

        private BelveZa.Concrete.Library.Enums.BeamType GetBeamType(Enums.BeamType beamType)
        {
            // One-to-one mapping; any value not listed throws.
            return beamType switch
            {
                Enums.BeamType.Unknown => BelveZa.Concrete.Library.Enums.BeamType.Unknown,
                Enums.BeamType.Beam => BelveZa.Concrete.Library.Enums.BeamType.Beam,
                Enums.BeamType.Cantilever => BelveZa.Concrete.Library.Enums.BeamType.Cantilever,
                Enums.BeamType.Ignore => BelveZa.Concrete.Library.Enums.BeamType.Ignore,
                _ => throw new Exception("Unable to convert beam type"),
            };
        }

        private BelveZa.Concrete.Library.Models.Settings.DesignSettings GetDesignSettings(double? deflectionLimit = null, double relativeStressLimit = double.NaN, double crackWidthLimit = double.NaN)
        {
            var ulsSettings = GetULSSettings();
            var designCode = GetDesignCode();
            // The flag is worked out separately for the general and the fire buckling methods,
            // since each can use a different method.
            var includeCombinedBendingAcc5_8_9 = GetIncludeCombinedBendingAcc5_8_9(Column.BucklingSettings.General.BucklingMethod);
            var includeCombinedBendingAcc5_8_9Fire = GetIncludeCombinedBendingAcc5_8_9(Column.BucklingSettings.Fire.BucklingMethod);
            var fireSettings = GetFireSettings();
            var aLSSettings = GetALSSettings();
            var slsSettings = GetSLSSettings(deflectionLimit, relativeStressLimit, crackWidthLimit);
            // SLS limits reach the designer only through these settings.
            var designSettings = new BelveZa.Concrete.Library.Models.Settings.DesignSettings(designCode, ulsSettings, slsSettings, aLSSettings, fireSettings, true, GetLoadAttackPoint(Column.WeakAxisLoadAttackPoint), GetLoadAttackPoint(Column.StrongAxisLoadAttackPoint), includeCombinedBendingAcc5_8_9: includeCombinedBendingAcc5_8_9, includeCombinedBendingAcc5_8_9Fire: includeCombinedBendingAcc5_8_9Fire);
            return designSettings;
        }

        private bool GetIncludeCombinedBendingAcc5_8_9(Enums.ConcreteBucklingMethod concreteBucklingMethod)
        {
            // The flag is true for the nominal stiffness method or for uniaxial stiffness
            // calculation; otherwise it is true only when the two axes are not both statically
            // determined.
            if (concreteBucklingMethod == Enums.ConcreteBucklingMethod.NominalStiffness) return true;
            if (SolverSettings.StiffnessCalculationType == Settings.StiffnessCalculationType.Uniaxial) return true;
            return !Column.BothAxisIsStaticallyDetermined();
        }

        private BelveZa.Concrete.Library.Models.Settings.ULSSettings GetULSSettings()
        {
            // AlphaCC and AlphaCT come from the mapped design code, while the partial factors come
            // from the column's settings.
            var uLSSettings = new BelveZa.Concrete.Library.Models.Settings.ULSSettings(Column.DesignSettings.GammaC, Column.DesignSettings.GammaS, Column.DesignSettings.GammaCE, Column.DesignSettings.GammaCTension, GetDesignCode().AlphaCC, GetDesignCode().AlphaCT);
            return uLSSettings;
        }

        private BelveZa.Concrete.Library.Models.Settings.ALSSettings GetALSSettings()
        {
            // ALS shares GammaCEFireALS and GammaSFireALS with the fire settings.
            var aLSSettings = new BelveZa.Concrete.Library.Models.Settings.ALSSettings(Column.DesignSettings.GammaCALS, Column.DesignSettings.GammaCEFireALS, Column.DesignSettings.GammaSFireALS, GetDesignCode().AlphaCC, GetDesignCode().AlphaCT);
            return aLSSettings;
        }

        private BelveZa.Concrete.Library.Enums.DesignCode GetDesignCode()
        {
            // Only three codes map; any other value throws, and the message includes that value.
            return Column.DesignSettings.DesignCode switch
            {
                Enums.DesignCode.EuroCode => DesignCode.EuroCode,
                Enums.DesignCode.EuroCodeWithDanishNationalAnnex => DesignCode.EuroCodeDKNA,
                Enums.DesignCode.EuroCodeWithSwedishNationalAnnex => DesignCode.EuroCodeSSNA,
                _ => throw new Exception($"'{Column.DesignSettings.DesignCode}' Design code missing"),
            };
        }

        /// <summary>
        /// The az value always uses Annex B equation B.13 for columns; each of the four sides can be exposed to fire
        /// on its own.
        /// </summary>
        private BelveZa.Concrete.Library.Models.Settings.FireSettings GetFireSettings()
        {
            // The side flags are passed in the order left, bottom, right, top.
            var fireSettings = new BelveZa.Concrete.Library.Models.Settings.FireSettings(Column.FireSettings.FireTime, BelveZa.Concrete.Library.Enums.AnnexB_azMethod.EqB13_Column,
                Column.DesignSettings.GammaCFire, Column.DesignSettings.GammaCEFireALS, Column.DesignSettings.GammaSFireALS,
                Column.FireSettings.LeftSideIsFireExposed, Column.FireSettings.BottomIsFireExposed, Column.FireSettings.RightSideIsFireExposed, Column.FireSettings.TopIsFireExposed);
            return fireSettings;
        }

        internal BelveZa.Concrete.Library.Enums.LoadAttackPoint GetLoadAttackPoint(Enums.LoadAttackPoint loadAttackPoint)
        {
            // Only Top, Middle and Bottom map; any other value throws.
            return loadAttackPoint switch
            {
                Enums.LoadAttackPoint.Top => BelveZa.Concrete.Library.Enums.LoadAttackPoint.Top,
                Enums.LoadAttackPoint.Middle => BelveZa.Concrete.Library.Enums.LoadAttackPoint.Middle,
                Enums.LoadAttackPoint.Bottom => BelveZa.Concrete.Library.Enums.LoadAttackPoint.Bottom,
                _ => throw new Exception("Unable to convert load attack point"),
            };
        }
    }
}
