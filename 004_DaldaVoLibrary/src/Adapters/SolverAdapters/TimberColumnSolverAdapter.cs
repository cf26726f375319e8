/*
 * Turns a DaldaVo model whose column properties are timber into a solver TimberColumn, and maps
 * the solver's TimberColumnResult back into a DaldaVoTimberResult. GetCalculationModel builds the
 * load cases, the four kinds of load combination, the supports, material, section and settings.
 * While it builds the combinations, each model combination is recorded in
 * LoadCombinationDictionary against the solver combination made from it. ConvertResult stores the
 * solver result in CalculationResult before delegating to the base conversion, and the overridden
 * result getters use the dictionary to find the solver combination and its result.
 * GetCalculationModel must therefore run on the same instance before ConvertResult.
 */
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Timber;
using DaldaVo.Library.Services;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations.Timber;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Timber;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using BelveZa.Timber.Library.Services;
using LoadCase = DaldaVo.Library.Models.LoadCases.LoadCase;
using ServiceClass = DaldaVo.Solver.Enums.ServiceClass;
using LoadDuration = DaldaVo.Solver.Enums.LoadDuration;

namespace DaldaVo.Library.Adapters.SolverAdapters
{
    internal class TimberColumnSolverAdapter : ColumnSolverAdapter
    {
        /// <summary>
        /// Keys are model combinations of every category (ULS, SLS, ALS, fire) and values are the
        /// solver combinations built from them. The four combination builders fill it and the four
        /// result getters read it, so a result can only be converted for a combination that went
        /// through a builder on this instance.
        /// </summary>
        protected Dictionary<LoadCombination, TimberLoadCombination> LoadCombinationDictionary { get; set; } = new();
        private readonly TimberMaterialServices _timberMaterialServices = new();
        private readonly TimberService _timberService = TimberService.GetInstance();

        /// <summary>
        /// Only models with TimberColumnProperties are accepted. Any other column properties make
        /// the constructor throw, so every later member can rely on TimberBeamProperties being set.
        /// </summary>
        internal TimberColumnSolverAdapter(DaldaVoModel model) : base(model)
        {
            if (Model.ColumnProperties is TimberColumnProperties timberColumnProperties)
            {
                TimberBeamProperties = timberColumnProperties;
            }
            else
            {
                throw new Exception("Column properties is not set to timber beam");
            }
        }

        /// <summary>
        /// Stays null until ConvertResult assigns it. Each result getter throws while it is still
        /// null.
        /// </summary>
        protected TimberColumnResult? CalculationResult { get; set; }

        private TimberColumnProperties TimberBeamProperties { get; }

        internal override TimberColumn GetCalculationModel()
        {
            // Load cases are built before any combination, because GetLoadCaseWithFactor resolves
            // each referenced case through LoadCaseDictionary and throws when it is missing.
            var loadCases = GetLoadCases().Cast<TimberLoadCase>();
            var ULSLoadCombinations = GetULSLoadCombinations();
            var SLSLoadCombinations = GetSLSLoadCombinations();
            var ALSLoadCombinations = GetALSLoadCombinations();
            var fireLoadCombinations = GetFireLoadCombinations();
            var supports = GetSupports();
            // The material is looked up only by grade, while the section below also needs the
            // design code, converted with GetTimberDesignCode.
            var timberMaterial = _timberService.GetTimberMaterial(TimberBeamProperties.TimberGrade);
            var timberDesignSettings = GetTimberDesignSettings();

            var timberSection = _timberService.GetTimberSection(TimberBeamProperties.SectionName, Model.DesignSettings.DesignCode.GetTimberDesignCode());

            var bucklingSettings = GetBucklingSettings();

            var TimberColumnModel = new TimberColumn(loadCases,
                                                     ULSLoadCombinations,
                                                     SLSLoadCombinations,
                                                     ALSLoadCombinations,
                                                     fireLoadCombinations,
                                                     supports,
                                                     timberMaterial,
                                                     timberSection,
                                                     timberDesignSettings,
                                                     GetFireTimeSettings(),
                                                     bucklingSettings);
            return TimberColumnModel;
        }

        /// <summary>
        /// The solver result must be a TimberColumnResult, otherwise the as-cast yields null and
        /// the method throws before any conversion. Assigning CalculationResult first matters
        /// because the overridden getters throw while it is unset.
        /// </summary>
        internal override DaldaVoTimberResult ConvertResult(ColumnResult calculationResult)
        {
            CalculationResult = calculationResult as TimberColumnResult;

            if (CalculationResult == null)
                throw new Exception();


            // The base conversion produces the generic shapes, which are then narrowed to their
            // timber types below.
            var result = base.ConvertResult(calculationResult);

            // This is null if the base produced an all-loads result of another type, and that case
            // throws further down.
            var allLoadsResult = result.AllLoadsResult as AllLoadsTimberResult;

            var uLSLoadCombinationResults = new List<ULSTimberLoadCombinationResult>();
            // When the base list is empty, the conversion is skipped and the freshly created empty
            // list is passed on. When it is not empty, the explicit cast in ConvertAll throws
            // InvalidCastException if any item is not a ULS timber result.
            if (result.ULSLoadCombinationResults.Any())
            {
                uLSLoadCombinationResults = result.ULSLoadCombinationResults.ToList().ConvertAll(item => (ULSTimberLoadCombinationResult)item);
            }

            // Same narrowing as for ULS, applied to the serviceability results.
            var sLSLoadCombinationResults = new List<SLSTimberLoadCombinationResult>();
            if (result.SLSLoadCombinationResults.Any())
            {
                sLSLoadCombinationResults = result.SLSLoadCombinationResults.ToList().ConvertAll(item => (SLSTimberLoadCombinationResult)item);
            }

            // Same narrowing as for ULS, applied to the accidental results.
            var aLSLoadCombinationResults = new List<ALSTimberLoadCombinationResult>();
            if (result.ALSLoadCombinationResults.Any())
            {
                aLSLoadCombinationResults = result.ALSLoadCombinationResults.ToList().ConvertAll(item => (ALSTimberLoadCombinationResult)item);
            }

            // Same narrowing as for ULS, applied to the fire results.
            var fireLoadCombinationResults = new List<FireTimberLoadCombinationResult>();
            if (result.FireLoadCombinationResults.Any())
            {
                fireLoadCombinationResults = result.FireLoadCombinationResults.ToList().ConvertAll(item => (FireTimberLoadCombinationResult)item);
            }

            if (allLoadsResult == null)
                throw new Exception();

            if (uLSLoadCombinationResults == null)
                throw new Exception();

            if (sLSLoadCombinationResults == null)
                throw new Exception();

            if (fireLoadCombinationResults == null)
                throw new Exception();

            // Combines the base self-weight and load case results with the narrowed lists and the
            // solver's BelveZaer value.
            var beamResult = new DaldaVoTimberResult(result.SelfWeight,
                                                        allLoadsResult,
                                                        result.LoadCaseResults,
                                                        uLSLoadCombinationResults,
                                                        sLSLoadCombinationResults,
                                                        aLSLoadCombinationResults,
                                                        fireLoadCombinationResults,
                                                        CalculationResult.BelveZaer);
            return beamResult;
        }

        /// <summary>
        /// Keeps the first- and second-order results from the base and adds the solver's all-loads
        /// Designer, which gives the timber-specific check data.
        /// </summary>
        protected override AllLoadsTimberResult GetAllLoadsResult()
        {
            if (CalculationResult == null)
                throw new Exception("CalculationResult is not set");

            var allLoadsResult = base.GetAllLoadsResult();
            var AllLoadsTimberResult = new AllLoadsTimberResult(CalculationResult.AllLoadsResults.Designer,
                                                                allLoadsResult.FirstOrderResult,
                                                                allLoadsResult.SecondOrderResult);
            return AllLoadsTimberResult;
        }

        /// <summary>
        /// The model combination is mapped to its solver counterpart, and the result is then found
        /// by comparing each result's LoadCombination with == against it. First throws
        /// InvalidOperationException when no result matches, and an unmapped combination throws the
        /// bare Exception in the else branch.
        /// </summary>
        protected override ULSTimberLoadCombinationResult GetULSLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult == null)
                throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var calculationLoadCombinationResult = CalculationResult.ULSLoadCombinationResults
                    .First(item => item.LoadCombination == calculationLoadCombination);
                var firstOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.FirstOrderSectionalForces);
                FEAResult? secondOrderFEAResult = null;
                // Second-order sectional forces are optional. When they are absent, the result
                // carries a null second-order FEA result and only the first-order one, e.g. for a
                // combination analysed only to first order.
                if (calculationLoadCombinationResult.SecondOrderSectionalForces != null)
                {
                    secondOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.SecondOrderSectionalForces);
                }
                var ULSTimberLoadCombinationResult = new ULSTimberLoadCombinationResult(calculationLoadCombinationResult.Designer,
                                                                                        loadCombination,
                                                                                        firstOrderFEAResult,
                                                                                        secondOrderFEAResult);

                return ULSTimberLoadCombinationResult;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Follows the same lookup as the ULS getter, but it takes an SLSLoadCombination and
        /// searches the SLS result list. The dictionary accepts this key because it was added there
        /// by GetSLSLoadCombinations.
        /// </summary>
        protected override SLSTimberLoadCombinationResult GetSLSLoadCombinationResult(SLSLoadCombination loadCombination)
        {
            if (CalculationResult == null)
                throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var calculationLoadCombinationResult = CalculationResult.SLSLoadCombinationResults
                    .First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.FirstOrderSectionalForces);
                FEAResult? secondOrderFEAResult = null;
                if (calculationLoadCombinationResult.SecondOrderSectionalForces != null)
                {
                    secondOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.SecondOrderSectionalForces);
                }
                var SLSLoadCombinationResult = new SLSTimberLoadCombinationResult(calculationLoadCombinationResult.Designer,
                                                                                  loadCombination,
                                                                                  firstOrderFEAResult,
                                                                                  secondOrderFEAResult);

                return SLSLoadCombinationResult;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Follows the same lookup and optional second-order handling as the ULS getter, but
        /// searches the ALS result list.
        /// </summary>
        protected override ALSTimberLoadCombinationResult GetALSLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult == null)
                throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var calculationLoadCombinationResult = CalculationResult.ALSLoadCombinationResults
                    .First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.FirstOrderSectionalForces);
                FEAResult? secondOrderFEAResult = null;
                if (calculationLoadCombinationResult.SecondOrderSectionalForces != null)
                {
                    secondOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.SecondOrderSectionalForces);
                }
                var ALSLoadCombinationResult = new ALSTimberLoadCombinationResult(calculationLoadCombinationResult.Designer,
                                                                                  loadCombination,
                                                                                  firstOrderFEAResult,
                                                                                  secondOrderFEAResult);

                return ALSLoadCombinationResult;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Follows the same lookup and optional second-order handling as the ULS getter, but
        /// searches the fire result list.
        /// </summary>
        protected override FireTimberLoadCombinationResult GetFireLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult == null)
                throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var calculationLoadCombinationResult = CalculationResult.FireLoadCombinationResults
                    .First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.FirstOrderSectionalForces);
                FEAResult? secondOrderFEAResult = null;
                if (calculationLoadCombinationResult.SecondOrderSectionalForces != null)
                {
                    secondOrderFEAResult = GetFEAResult(calculationLoadCombinationResult.SecondOrderSectionalForces);
                }
                var fireLoadCombinationResult = new FireTimberLoadCombinationResult(calculationLoadCombinationResult.Designer,
                                                                                    loadCombination,
                                                                                    firstOrderFEAResult,
                                                                                    secondOrderFEAResult);

                return fireLoadCombinationResult;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// The load duration and psi2 come from the case's load group, evaluated against the
        /// model's design settings. The duration is then converted to the solver's enum, which
        /// throws for any value that has no mapping.
        /// </summary>
        protected override TimberLoadCase GetLoadCase(LoadCase loadCase)
        {
            var loads = GetLoads(loadCase);
            var TimberLoadCase = new TimberLoadCase(loads, loadCase.IncludeSelfWeight,
                                                    GetLoadDuration(loadCase.LoadGroup.GetLoadDuration(Model.DesignSettings)),
                                                    loadCase.LoadGroup.GetPsi2(Model.DesignSettings));
            return TimberLoadCase;
        }

        /// <summary>
        /// Builds one solver combination per model ULS combination, keeping the model's order and
        /// name. Dictionary.Add throws ArgumentException if the same model combination is already a
        /// key. This happens if the builders run twice on one instance or if one combination object
        /// appears in more than one category.
        /// </summary>
        protected override IEnumerable<TimberLoadCombination> GetULSLoadCombinations()
        {
            List<TimberLoadCombination> allLoadCombinations = new();
            foreach (var modelLoadCombination in Model.ULSLoadCombinations)
            {
                // Each factor entry resolves to a solver load case, so a combination that refers
                // to a case not built earlier throws here.
                var loadCases = GetLoadCasesWithFactors(modelLoadCombination.LoadCasesAndFactors);
                var TimberLoadCombination = new TimberLoadCombination(loadCases,
                                                                      GetLoadDuration(modelLoadCombination.GetLoadDuration(Model.DesignSettings)),
                                                                      modelLoadCombination.Name);

                allLoadCombinations.Add(TimberLoadCombination);
                LoadCombinationDictionary.Add(modelLoadCombination, TimberLoadCombination);
            }
            return allLoadCombinations;
        }

        /// <summary>
        /// Unlike the other categories, SLS combinations also carry the deflection check flag, the
        /// deflection limit and the final-deflection flag. These are passed through unchanged for
        /// the solver's serviceability checks.
        /// </summary>
        protected override IEnumerable<TimberSLSLoadCombination> GetSLSLoadCombinations()
        {
            List<TimberSLSLoadCombination> allLoadCombinations = new();
            foreach (var modelLoadCombination in Model.SLSLoadCombinations)
            {
                var loadCases = GetLoadCasesWithFactors(modelLoadCombination.LoadCasesAndFactors);
                var TimberLoadCombination = new TimberSLSLoadCombination(loadCases,
                                                                             GetLoadDuration(modelLoadCombination.GetLoadDuration(Model.DesignSettings)),
                                                                             modelLoadCombination.DeflectionCheck,
                                                                             modelLoadCombination.DeflectionLimit,
                                                                             modelLoadCombination.Name,
                                                                             modelLoadCombination.FinalDeflectionCheck);

                allLoadCombinations.Add(TimberLoadCombination);
                // Registering the combination here is what lets GetSLSLoadCombinationResult find
                // it later. Without this entry the result getter falls into its throwing else
                // branch.
                LoadCombinationDictionary.Add(modelLoadCombination, TimberLoadCombination);
            }
            return allLoadCombinations;
        }

        /// <summary>
        /// Builds the ALS combinations the same way as the ULS ones, registering each in the shared
        /// dictionary.
        /// </summary>
        protected override IEnumerable<TimberLoadCombination> GetALSLoadCombinations()
        {
            List<TimberLoadCombination> allLoadCombinations = new();
            foreach (var modelLoadCombination in Model.ALSLoadCombinations)
            {
                var loadCases = GetLoadCasesWithFactors(modelLoadCombination.LoadCasesAndFactors);
                var TimberLoadCombination = new TimberLoadCombination(loadCases,
                                                                      GetLoadDuration(modelLoadCombination.GetLoadDuration(Model.DesignSettings)),
                                                                      modelLoadCombination.Name);

                allLoadCombinations.Add(TimberLoadCombination);
                LoadCombinationDictionary.Add(modelLoadCombination, TimberLoadCombination);
            }
            return allLoadCombinations;
        }

        /// <summary>
        /// Builds the fire combinations the same way as the ULS ones, registering each in the
        /// shared dictionary.
        /// </summary>
        protected override IEnumerable<TimberLoadCombination> GetFireLoadCombinations()
        {
            List<TimberLoadCombination> allLoadCombinations = new();
            foreach (var modelLoadCombination in Model.FireLoadCombinations)
            {
                var loadCases = GetLoadCasesWithFactors(modelLoadCombination.LoadCasesAndFactors);
                var TimberLoadCombination = new TimberLoadCombination(loadCases,
                                                                      GetLoadDuration(modelLoadCombination.GetLoadDuration(Model.DesignSettings)),
                                                                      modelLoadCombination.Name);

                allLoadCombinations.Add(TimberLoadCombination);
                LoadCombinationDictionary.Add(modelLoadCombination, TimberLoadCombination);
            }
            return allLoadCombinations;
        }

        /// <summary>
        /// Produces one entry per input pair in input order. An empty input gives an empty list,
        /// and any unresolved case aborts the whole list with an exception.
        /// </summary>
        protected override IEnumerable<TimberLoadCaseWithFactor> GetLoadCasesWithFactors(IEnumerable<LoadCaseAndFactor> loadCasesAndFactors)
        {
            List<TimberLoadCaseWithFactor> loadCases = new();
            foreach (var loadCase in loadCasesAndFactors)
            {
                loadCases.Add(GetLoadCaseWithFactor(loadCase));
            }
            return loadCases;
        }

        protected override TimberLoadCaseWithFactor GetLoadCaseWithFactor(LoadCaseAndFactor loadCaseAndFactor)
        {
            // GetValueOrDefault yields null for an unknown case and the as-cast yields null for a
            // non-timber case. In both cases the ?? throws, so a combination never holds a missing
            // load case.
            var TimberLoadCase = LoadCaseDictionary.GetValueOrDefault(loadCaseAndFactor.LoadCase) as TimberLoadCase ??
                throw new Exception();

            var TimberLoadCaseWithFactor = new TimberLoadCaseWithFactor(TimberLoadCase, loadCaseAndFactor.Factor);
            return TimberLoadCaseWithFactor;
        }

        /// <summary>
        /// For timber sectional forces, the long-term (creep) deflection is added on top of the
        /// elastic deflection on each axis. For example, a strong-axis deflection of 4 with 2 from
        /// long-term effects is reported as 6. Moments, shear and normal forces are copied
        /// unchanged. Any other sectional force type falls back to the base conversion.
        /// </summary>
        protected override SectionalForceResult GetSectionalForceResult(SectionalForce sectionalForce)
        {
            if (sectionalForce is TimberSectionalForce timberSectionalForce)
            {
                return new SectionalForceResult(sectionalForce.Location)
                {
                    StrongAxisBendingMoment = sectionalForce.StrongAxisBendingMoment,
                    StrongAxisDeflection = sectionalForce.StrongAxisDeflection + timberSectionalForce.StrongDeflectionFromLongTermEffects,
                    WeakAxisDeflection = sectionalForce.WeakAxisDeflection + timberSectionalForce.WeakDeflectionFromLongTermEffects,
                    StrongAxisShearForce = sectionalForce.StrongAxisShearForce,
                    NormalForce = sectionalForce.NormalForce,
                    WeakAxisBendingMoment = sectionalForce.WeakAxisBendingMoment,
                    WeakAxisShearForce = sectionalForce.WeakAxisShearForce,
                };
            }
            else
                return base.GetSectionalForceResult(sectionalForce);
        }

        /// <summary>
        /// Collects the partial factors for glulam, solid timber and LVL, plus the fire factor
        /// taken from TimberGammaMFireALS. It also passes the converted design code and service
        /// class, and the exposure flag is set through the object initializer.
        /// </summary>
        private TimberDesignSettings GetTimberDesignSettings()
        {
            var timberDesignSettings = new TimberDesignSettings(designCode: GetDesignCode(Model.DesignSettings.DesignCode),
                                                                gammaMGlulam: Model.DesignSettings.TimberGammaMGlulam,
                                                                gammaMSolid: Model.DesignSettings.TimberGammaMSolid,
                                                                gammaMLVL: Model.DesignSettings.TimberGammaMLVL,
                                                                gammaMFire: Model.DesignSettings.TimberGammaMFireALS,
                                                                serviceClass: GetServiceClass(Model.DesignSettings.ServiceClass))
            {
                ExposedToPrecipitationAndSolarRadiation = Model.DesignSettings.ExposedToPrecipitationAndSolarRadiation
            };
            return timberDesignSettings;
        }

        /// <summary>
        /// Maps the three service classes one to one. Any other value, such as an out-of-range cast
        /// integer, throws.
        /// </summary>
        private ServiceClass GetServiceClass(Models.Enums.ServiceClass serviceClass)
        {
            return serviceClass switch
            {
                Models.Enums.ServiceClass.ServiceClass1 => ServiceClass.ServiceClass1,
                Models.Enums.ServiceClass.ServiceClass2 => ServiceClass.ServiceClass2,
                Models.Enums.ServiceClass.ServiceClass3 => ServiceClass.ServiceClass3,
                _ => throw new Exception("Unable to convert service class")
            };
        }

        /// <summary>
        /// Maps the five model durations one to one onto the solver's enum members as they are
        /// named there. Any other value throws.
        /// </summary>
        private LoadDuration GetLoadDuration(Models.Enums.LoadDuration loadDuration)
        {
            return loadDuration switch
            {
                Models.Enums.LoadDuration.Permanent => LoadDuration.Permement,
                Models.Enums.LoadDuration.LongTerm => LoadDuration.LongTerm,
                Models.Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
                Models.Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
                Models.Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
                _ => throw new Exception("Unable to converrt load duration")
            };
        }
    }
}
