/*
 * Turns a column model (load cases, combinations, design and buckling settings, fire exposure and
 * a concrete cross-section) into the input object of a concrete column solver, and maps the
 * solver's results back into library result objects. GetCalculationModel builds the solver input.
 * While doing so, GetLoadCase and the Get*LoadCombinations methods record each library object and
 * the solver object made from it in LoadCaseDictionary and LoadCombinationDictionary.
 * ConvertResult later uses those two maps to find the solver result for each library load case and
 * combination. The section is chosen by the runtime type of the concrete properties (round,
 * rectangular column, wall or rectangular beam), and each rebar layout is computed by the section
 * services before being combined with the reinforcement material.
 */
using DaldaVo.Library.Extensions;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.LoadCombinations.Concrete;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Concrete;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using LoadCombination = DaldaVo.Library.Models.LoadCombinations.LoadCombination;
using LoadCase = DaldaVo.Library.Models.LoadCases.LoadCase;
using SectionalForce = DaldaVo.Solver.Models.Results.SectionalForce;
using CementClass = BelveZa.Concrete.Library.Enums.CementClass;

namespace DaldaVo.Library.Adapters.SolverAdapters
{
    /// <summary>
    /// Concrete specialisation of the column adapter, holding the mapping state that ties building
    /// the solver model to converting its results, so one instance serves one build followed by one
    /// conversion.
    /// </summary>
    internal class ConcreteColumnSolverAdapter : ColumnSolverAdapter
    {

        /// <summary>
        /// Maps each library combination of every kind (ULS, SLS, ALS, fire) to the solver
        /// combination built from it. It is filled while the model is built and read when results
        /// are matched, so a combination that was never built has no entry and its result lookup
        /// throws.
        /// </summary>
        protected Dictionary<LoadCombination, ConcreteLoadCombination> LoadCombinationDictionary { get; set; } =
           new Dictionary<LoadCombination, ConcreteLoadCombination>();

        /// <summary>
        /// Maps each library load case to its solver load case. GetLoadCase adds entries and
        /// GetLoadCaseWithFactor needs them, so load cases must be converted before any combination
        /// refers to them.
        /// </summary>
        protected Dictionary<LoadCase, ConcreteLoadCase> LoadCaseDictionary { get; set; } =
           new Dictionary<LoadCase, ConcreteLoadCase>();


        /// <summary>
        /// Concrete solver result stored by ConvertResult. Every result override below throws while
        /// it is still null.
        /// </summary>
        protected ConcreteColumnResult? CalculationResult { get; set; }

        /// <summary>
        /// Material and section helper services owned by this adapter and used only while building
        /// the cross-section.
        /// </summary>
        private readonly ConcreteMaterialServices _concreteMaterialService = new();
        private readonly ReinforcementMaterialServices _reinforcementMaterialServices = new();
        private readonly ConcreteSectionServices _concreteSectionServices = new();
        private readonly ShearReinforcementLayupService _shearReinforcementLayupService = new();

        /// <summary>
        /// Concrete view of Model.ColumnProperties, fixed in the constructor so that later code can
        /// rely on the concrete type without casting again.
        /// </summary>
        private ConcreteColumnProperties ConcreteColumnProperties { get; }

        /// <summary>
        /// Model is read after the base constructor has run. Any column properties that are not
        /// concrete stop construction with an exception, so an instance never exists without
        /// ConcreteColumnProperties set.
        /// </summary>
        internal ConcreteColumnSolverAdapter(Models.DaldaVoModel model) : base(model)
        {
            if (Model.ColumnProperties is ConcreteColumnProperties concreteColumnProperties) ConcreteColumnProperties = concreteColumnProperties;
            else throw new Exception("Column properties is not set to concrete beam");
        }

        /// <summary>
        /// Builds every part separately and then passes them to the ConcreteColumn constructor by
        /// position. The argument order must match that constructor.
        /// </summary>
        internal override ConcreteColumn GetCalculationModel()
        {
            // Load cases are converted first because the combination builders on the next lines
            // resolve each case through LoadCaseDictionary and throw for any case not yet in it.
            // The cast assumes every converted case is a ConcreteLoadCase, which GetLoadCase in
            // this class returns.
            var loadCases = GetLoadCases().Cast<ConcreteLoadCase>();
            // Each builder adds its combinations to LoadCombinationDictionary with Add, which
            // throws on a key that is already present. Calling GetCalculationModel twice on one
            // instance therefore fails on the second call.
            var ulsLoadCombinations = GetULSLoadCombinations();
            var slsLoadCombinations = GetSLSLoadCombinations();
            var alsLoadCombinations = GetALSLoadCombinations();
            var fireLoadCombinations = GetFireLoadCombinations();
            var supports = GetSupports();
            var designSettings = GetConcreteDesignSettings();
            var bucklingSettings = GetConcreteBucklingSettings();
            var section = GetSection();

            // The strong and weak axis load attack points are converted separately. The final flag
            // is true only when the properties are wall properties, which also changes the fire
            // settings and the section that are passed in.
            var solverModel = new ConcreteColumn(
                loadCases,
                ulsLoadCombinations,
                slsLoadCombinations,
                alsLoadCombinations,
                fireLoadCombinations,
                supports,
                designSettings,
                bucklingSettings,
                GetFireTimeSettings(),
                section,
                Model.DesignSettings.CotTheta,
                GetLoadAttackPoint(Model.BucklingSettings.StrongAxisLoadAttackPoint),
                GetLoadAttackPoint(Model.BucklingSettings.WeakAxisLoadAttackPoint),
                ConcreteColumnProperties is ConcreteWallProperties
            );
            return solverModel;
        }


        /// <summary>
        /// Needs a ConcreteColumnResult and throws for any other result type. It stores the result
        /// and lets the base conversion walk all load cases and combinations through the overrides
        /// below, then narrows each list to its concrete result type.
        /// </summary>
        internal override DaldaVoConcreteResult ConvertResult(ColumnResult calculationResult)
        {
            if (calculationResult is not ConcreteColumnResult concreteCalculationResult)
                throw new Exception();
            // Must be set before base.ConvertResult runs, because the overrides it reaches through
            // GetAllLoadsResult and the Get*LoadCombinationResult methods throw while
            // CalculationResult is null.
            CalculationResult = concreteCalculationResult;
            var polyBeamResult = base.ConvertResult(calculationResult);

            // The as-cast yields null if the base conversion produced a non-concrete all-loads
            // result. That case is turned into an exception further down.
            var allLoadsResult = polyBeamResult.AllLoadsResult as AllLoadsConcreteResult;
            // Each list starts empty so that a model with no combinations of a kind still passes
            // an empty sequence. When items exist, every one is cast to the concrete type, and a
            // single item of another type makes ConvertAll throw an InvalidCastException.
            IEnumerable<ULSConcreteLoadCombinationResult> ulsLoadCombinationResults = new List<ULSConcreteLoadCombinationResult>();
            if (polyBeamResult.ULSLoadCombinationResults.Any())
            {
                ulsLoadCombinationResults = polyBeamResult.ULSLoadCombinationResults.ToList()
                              .ConvertAll(item => (ULSConcreteLoadCombinationResult)item);
            }
            IEnumerable<SLSConcreteLoadCombinationResult> slsLoadCombinationResults = new List<SLSConcreteLoadCombinationResult>();
            if (polyBeamResult.SLSLoadCombinationResults.Any())
            {
                slsLoadCombinationResults = polyBeamResult.SLSLoadCombinationResults.ToList()
                             .ConvertAll(item => (SLSConcreteLoadCombinationResult)item);
            }
            IEnumerable<ALSConcreteLoadCombinationResult> alsLoadCombinationResults = new List<ALSConcreteLoadCombinationResult>();

            if (polyBeamResult.ALSLoadCombinationResults.Any())
            {
                alsLoadCombinationResults = polyBeamResult.ALSLoadCombinationResults.ToList()
                            .ConvertAll(item => (ALSConcreteLoadCombinationResult)item);
            }
            IEnumerable<FireConcreteLoadCombinationResult> fireLoadCombinationResults = new List<FireConcreteLoadCombinationResult>();
            if (polyBeamResult.FireLoadCombinationResults.Any())
            {
                fireLoadCombinationResults = polyBeamResult.FireLoadCombinationResults.ToList()
                               .ConvertAll(item => (FireConcreteLoadCombinationResult)item);
            }

            // Only allLoadsResult can really be null here, through the as-cast above. Each list
            // was given a non-null value on every path.
            if (allLoadsResult is null)
                throw new Exception();
            if (ulsLoadCombinationResults is null)
                throw new Exception();
            if (slsLoadCombinationResults is null)
                throw new Exception();
            if (alsLoadCombinationResults is null)
                throw new Exception();
            if (fireLoadCombinationResults is null)
                throw new Exception();

            // The self-weight and load case results come unchanged from the base conversion. The
            // last two arguments come straight from the stored solver result.
            return new DaldaVoConcreteResult(
                polyBeamResult.SelfWeight,
                allLoadsResult,
                polyBeamResult.LoadCaseResults,
                ulsLoadCombinationResults,
                slsLoadCombinationResults,
                alsLoadCombinationResults,
                fireLoadCombinationResults,
                CalculationResult.BelveZaer,
                CalculationResult.SectionChecker);
        }

        #region load combinations

        /// <summary>
        /// Converts factors in input order and returns a new list. Any case missing from
        /// LoadCaseDictionary aborts the whole combination through GetLoadCaseWithFactor.
        /// </summary>
        protected override IEnumerable<ConcreteLoadCaseWithFactor> GetLoadCasesWithFactors(IEnumerable<LoadCaseAndFactor> loadCasesAndFactors)
        {
            var loadCasesWithFactors = new List<ConcreteLoadCaseWithFactor>();
            foreach (var loadCaseAndFactor in loadCasesAndFactors)
            {
                loadCasesWithFactors.Add(GetLoadCaseWithFactor(loadCaseAndFactor));
            }

            return loadCasesWithFactors;
        }

        /// <summary>
        /// Pairs the solver load case that GetLoadCase created for this library case with the same
        /// factor. A factor of 1.35, for example, is passed through unchanged.
        /// </summary>
        protected override ConcreteLoadCaseWithFactor GetLoadCaseWithFactor(LoadCaseAndFactor loadCaseAndFactor)
        {
            // GetValueOrDefault returns null for an unknown key, and that is turned into an
            // exception so that a combination can never silently drop a case.
            var solverLoadCase = LoadCaseDictionary.GetValueOrDefault(loadCaseAndFactor.LoadCase)
                ?? throw new Exception();
            var solverLoadCaseWithFactor = new ConcreteLoadCaseWithFactor(solverLoadCase, loadCaseAndFactor.Factor);
            return solverLoadCaseWithFactor;
        }
        #endregion

        #region Results

        /// <summary>
        /// Combines the first- and second-order force results from the base conversion with the
        /// concrete-only data of the solver's all-loads result: the designer, imperfection shapes,
        /// deflection validity, long-term ratio and the biaxial stiffness flag.
        /// </summary>
        protected override AllLoadsConcreteResult GetAllLoadsResult()
        {
            if (CalculationResult is null) throw new Exception("CalculationResult is not set");
            var polyBeamResult = base.GetAllLoadsResult();
            // The imperfection arguments are passed as method groups, so the deformation at a
            // position is computed later, when it is asked for, and not copied now.
            var allLoadsResult = new AllLoadsConcreteResult(
                CalculationResult.AllLoadsResults.Designer,
                polyBeamResult.FirstOrderResult,
                polyBeamResult.SecondOrderResult,
                CalculationResult.AllLoadsResults.Imperfection.GetStrongAxisDeformationAt,
                CalculationResult.AllLoadsResults.Imperfection.GetWeakAxisDeformationAt,
                CalculationResult.AllLoadsResults.ValidDeflection,
                CalculationResult.AllLoadsResults.LongTermRatio,
                CalculationResult.AllLoadsResults.BiaxialStiffnessIsUsed);
            return allLoadsResult;
        }

        /// <summary>
        /// Finds the solver combination built from this library combination, takes the solver
        /// result whose LoadCombination is that same object, and rewraps its forces and design
        /// data. First throws if the solver returned no result for that combination.
        /// </summary>
        protected override ULSConcreteLoadCombinationResult GetULSLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult is null) throw new Exception("Calculation must be done before the results can be converted");

            // A combination that was not registered while the model was built, for example one
            // added to the model afterwards, has no solver counterpart and ends in the exception
            // in the else branch.
            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var result = CalculationResult.ULSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderResult = GetFEAResult(result.FirstOrderSectionalForces);
                FEAResult? secondOrderResult = null;
                // Second-order forces are optional in the solver result. When they are absent, the
                // converted result carries null instead of an empty FEA result.
                if (result.SecondOrderSectionalForces is not null)
                {
                    secondOrderResult = GetFEAResult(result.SecondOrderSectionalForces);
                }
                // The designer is taken from a second First search with the same predicate, so it
                // belongs to the same solver result as `result`.
                var polyResult = new ULSConcreteLoadCombinationResult(
                    CalculationResult.ULSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination).Designer,
                    loadCombination,
                    firstOrderResult,
                    secondOrderResult,
                    result.Imperfection.GetStrongAxisDeformationAt,
                    result.Imperfection.GetWeakAxisDeformationAt,
                    result.ValidDeflection,
                    result.LongTermRatio,
                    result.BiaxialStiffnessIsUsed);
                return polyResult;

            }
            else
            {
                throw new Exception();
            }



        }

        /// <summary>
        /// Same lookup as the ULS version. SLSLoadCombination can be used as a key here because the
        /// dictionary is keyed by LoadCombination. The SLS result carries no imperfection shapes,
        /// so only deflection validity, the long-term ratio and the biaxial stiffness flag are
        /// copied besides the forces.
        /// </summary>
        protected override SLSConcreteLoadCombinationResult GetSLSLoadCombinationResult(SLSLoadCombination loadCombination)
        {
            if (CalculationResult is null) throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var result = CalculationResult.SLSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderResult = GetFEAResult(result.FirstOrderSectionalForces);
                FEAResult? secondOrderResult = null;
                if (result.SecondOrderSectionalForces is not null)
                {
                    secondOrderResult = GetFEAResult(result.SecondOrderSectionalForces);
                }
                var polyResult = new SLSConcreteLoadCombinationResult(
                    CalculationResult.SLSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination).Designer,
                    loadCombination,
                    firstOrderResult,
                    secondOrderResult,
                    result.ValidDeflection,
                    result.LongTermRatio,
                    result.BiaxialStiffnessIsUsed);
                return polyResult;

            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Mirrors the ULS conversion for accidental combinations, including the imperfection
        /// deformation functions and the optional second-order forces.
        /// </summary>
        protected override ALSConcreteLoadCombinationResult GetALSLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult is null) throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var result = CalculationResult.ALSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderResult = GetFEAResult(result.FirstOrderSectionalForces);
                FEAResult? secondOrderResult = null;
                if (result.SecondOrderSectionalForces is not null)
                {
                    secondOrderResult = GetFEAResult(result.SecondOrderSectionalForces);
                }
                var polyResult = new ALSConcreteLoadCombinationResult(
                    CalculationResult.ALSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination).Designer,
                    loadCombination,
                    firstOrderResult,
                    secondOrderResult,
                    result.Imperfection.GetStrongAxisDeformationAt,
                    result.Imperfection.GetWeakAxisDeformationAt,
                    result.ValidDeflection,
                    result.LongTermRatio,
                    result.BiaxialStiffnessIsUsed);
                return polyResult;

            }
            else
            {
                throw new Exception();
            }



        }

        /// <summary>
        /// Mirrors the ULS conversion for fire combinations. Matching is done by the solver
        /// combination object that GetFireLoadCombinations stored, not by name.
        /// </summary>
        protected override FireConcreteLoadCombinationResult GetFireLoadCombinationResult(LoadCombination loadCombination)
        {
            if (CalculationResult is null) throw new Exception("Calculation must be done before the results can be converted");

            if (LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            {
                var result = CalculationResult.FireLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

                var firstOrderResult = GetFEAResult(result.FirstOrderSectionalForces);
                FEAResult? secondOrderResult = null;
                if (result.SecondOrderSectionalForces is not null)
                {
                    secondOrderResult = GetFEAResult(result.SecondOrderSectionalForces);
                }
                var polyResult = new FireConcreteLoadCombinationResult(
                   CalculationResult.FireLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination).Designer,
                   loadCombination,
                   firstOrderResult,
                   secondOrderResult,
                   result.Imperfection.GetStrongAxisDeformationAt,
                   result.Imperfection.GetWeakAxisDeformationAt,
                   result.ValidDeflection,
                   result.LongTermRatio,
                   result.BiaxialStiffnessIsUsed);
                return polyResult;
            }
            else
            {
                throw new Exception();
            }


        }

        /// <summary>
        /// Concrete sectional forces add the design shear forces on both axes and the shrinkage
        /// part of the deflection on both axes to the common fields. Any other force type falls
        /// back to the base mapping, which leaves those extra values out.
        /// </summary>
        protected override SectionalForceResult GetSectionalForceResult(SectionalForce sectionalForce)
        {
            // The common fields are read through sectionalForce and the concrete-only ones through
            // the pattern variable. Both refer to the same object.
            if (sectionalForce is ConcreteSectionalForce concreteSectionalForce)
            {
                return new SectionalForceResult(sectionalForce.Location)
                {
                    StrongAxisBendingMoment = sectionalForce.StrongAxisBendingMoment,
                    StrongAxisDeflection = sectionalForce.StrongAxisDeflection,
                    WeakAxisDeflection = sectionalForce.WeakAxisDeflection,
                    StrongAxisShearForce = sectionalForce.StrongAxisShearForce,
                    NormalForce = sectionalForce.NormalForce,
                    WeakAxisBendingMoment = sectionalForce.WeakAxisBendingMoment,
                    WeakAxisShearForce = sectionalForce.WeakAxisShearForce,
                    StrongAxisDesignShearForce = concreteSectionalForce.StrongAxisDesignShearForce,
                    WeakAxisDesignShearForce = concreteSectionalForce.WeakAxisDesignShearForce,
                    WeakAxisDeflectionFromShrinkage = concreteSectionalForce.WeakAxisDeflectionFromShrinkage,
                    StrongAxisDeflectionFromShrinkage = concreteSectionalForce.StrongAxisDeflectionFromShrinkage,
                };
            }
            else return base.GetSectionalForceResult(sectionalForce);

        }
        #endregion

        #region LoadCombinations 
        /// <summary>
        /// Builds one solver combination per model ULS combination, in model order, carrying the
        /// factored cases, the name, the imperfection direction and the imperfection factor. Each
        /// pair is recorded so the ULS result can be found again later.
        /// </summary>
        protected override IEnumerable<ConcreteLoadCombination> GetULSLoadCombinations()
        {
            var ulsLoadCombinations = new List<ConcreteLoadCombination>();
            foreach (var ulsLoadCombination in Model.ULSLoadCombinations)
            {
                var loadCasesWithFactors = GetLoadCasesWithFactors(ulsLoadCombination.LoadCasesAndFactors);

                ConcreteLoadCombination calculationLoadCombination = new(
                    loadCasesWithFactors,
                    ulsLoadCombination.Name,
                    GetImperfection(ulsLoadCombination.Imperfection),
                    ulsLoadCombination.ImperfectionFactor);

                ulsLoadCombinations.Add(calculationLoadCombination);
                // Add throws if the same library combination object occurs twice, in this list or
                // in another kind's list, since all kinds share one dictionary.
                LoadCombinationDictionary.Add(ulsLoadCombination, calculationLoadCombination);
            }
            return ulsLoadCombinations;
        }

        /// <summary>
        /// Builds accidental combinations the same way as ULS ones. They go into the shared
        /// dictionary, so an object that also appears among the ULS combinations makes Add throw.
        /// </summary>
        protected override IEnumerable<ConcreteLoadCombination> GetALSLoadCombinations()
        {
            var alsLoadCombinations = new List<ConcreteLoadCombination>();
            foreach (var alsLoadCombination in Model.ALSLoadCombinations)
            {
                var loadCasesWithFactors = GetLoadCasesWithFactors(alsLoadCombination.LoadCasesAndFactors);

                ConcreteLoadCombination calculationLoadCombination = new(
                    loadCasesWithFactors,
                    alsLoadCombination.Name,
                    GetImperfection(alsLoadCombination.Imperfection),
                    alsLoadCombination.ImperfectionFactor);

                alsLoadCombinations.Add(calculationLoadCombination);
                LoadCombinationDictionary.Add(alsLoadCombination, calculationLoadCombination);
            }

            return alsLoadCombinations;

        }


        /// <summary>
        /// SLS combinations take no imperfection. Instead they take which checks to run and their
        /// limits: deflection, relative stress and crack width.
        /// </summary>
        protected override IEnumerable<ConcreteSLSLoadCombination> GetSLSLoadCombinations()
        {
            var slsLoadCombinations = new List<ConcreteSLSLoadCombination>();
            foreach (var slsLoadCombination in Model.SLSLoadCombinations)
            {
                var loadCasesWithFactors = GetLoadCasesWithFactors(slsLoadCombination.LoadCasesAndFactors);

                // Arguments are positional, with the name placed between the deflection limit and
                // the relative-stress check, so reordering them would silently swap values of the
                // same type.
                var calculationLoadCombination = new ConcreteSLSLoadCombination(
                    loadCasesWithFactors,
                    slsLoadCombination.DeflectionCheck,
                    slsLoadCombination.DeflectionLimit,
                    slsLoadCombination.Name,
                    slsLoadCombination.RelativeStressCheck,
                    slsLoadCombination.CrackWidthCheck,
                    slsLoadCombination.RelativeStressLimit,
                    slsLoadCombination.CrackWidthLimit);
                slsLoadCombinations.Add(calculationLoadCombination);
                LoadCombinationDictionary.Add(slsLoadCombination, calculationLoadCombination);
            }

            return slsLoadCombinations;
        }

        /// <summary>
        /// Fire combinations are built like ULS ones and registered in the shared dictionary for
        /// the later fire result lookup.
        /// </summary>
        protected override IEnumerable<ConcreteLoadCombination> GetFireLoadCombinations()
        {
            var fireLoadCombinations = new List<ConcreteLoadCombination>();
            foreach (var fireLoadCombination in Model.FireLoadCombinations)
            {
                var loadCasesWithFactors = GetLoadCasesWithFactors(fireLoadCombination.LoadCasesAndFactors);

                ConcreteLoadCombination calculationLoadCombination = new(
                    loadCasesWithFactors,
                    fireLoadCombination.Name,
                    GetImperfection(fireLoadCombination.Imperfection),
                    fireLoadCombination.ImperfectionFactor);

                fireLoadCombinations.Add(calculationLoadCombination);
                LoadCombinationDictionary.Add(fireLoadCombination, calculationLoadCombination);
            }
            return fireLoadCombinations;
        }



        #endregion
        /// <summary>
        /// Converts the case's loads, keeps its self-weight flag and attaches the psi2 factor that
        /// its load group gives under the current design settings. It then records the mapping that
        /// combination building and result matching both rely on.
        /// </summary>
        protected override ConcreteLoadCase GetLoadCase(LoadCase loadCase)
        {
            var solverLoads = GetLoads(loadCase);
            var calculationLoadCase = new ConcreteLoadCase(
                solverLoads,
                loadCase.IncludeSelfWeight,
                loadCase.LoadGroup.GetPsi2(Model.DesignSettings));
            // Add throws if the same library load case is converted twice.
            LoadCaseDictionary.Add(loadCase, calculationLoadCase);
            return calculationLoadCase;
        }

        /// <summary>
        /// Results are matched by the solver load case object that GetLoadCase stored for this
        /// library case. Throws when nothing matches, or when the match is not a concrete load case
        /// result.
        /// </summary>
        protected override Models.Results.LoadCaseResult GetLoadCaseResult(LoadCase loadcase, IEnumerable<Solver.Models.Results.LoadCaseResult> loadCaseResults)
        {
            LoadCaseDictionary.TryGetValue(loadcase, out var solverLoadCase);
            var solverLoadCaseResults = loadCaseResults.ToList();
            var solverLoadCaseResult = solverLoadCaseResults.
                Find(item => item.LoadCase ==
                solverLoadCase) ??
                    throw new Exception("No matching load case found");
            // Only the first-order forces are used for a load case result, together with the
            // concrete flag for deflection validity.
            if (solverLoadCaseResult is Solver.Models.Results.Concrete.ConcreteLoadCaseResult concreteLoadCaseResult)
            {
                return new Models.Results.LoadCaseResult(loadcase, GetFEAResult(solverLoadCaseResult.FirstOrderSectionalForces), concreteLoadCaseResult.ValidDeflection);
            }
            else throw new Exception("Invalid result type");

        }

        /// <summary>
        /// Columns keep the base fire settings as they are. For walls the side faces are never
        /// exposed, and if neither face (top or bottom) is exposed, both are exposed. For example,
        /// base settings with only the left side exposed give a wall with top and bottom exposed
        /// and no sides.
        /// </summary>
        protected override FireTimeSettings GetFireTimeSettings()
        {
            var settings = base.GetFireTimeSettings();
            var topIsFireExposed = settings.TopIsFireExposed;
            var bottomIsFireExposed = settings.BottomIsFireExposed;
            var rightSideIsFireExposed = settings.RightSideIsFireExposed;
            var leftSideIsFireExposed = settings.LeftSideIsFireExposed;

            if (ConcreteColumnProperties is ConcreteWallProperties)
            {
                // walls are loaded in strong axis bending so no section factor is required
                rightSideIsFireExposed = false;
                leftSideIsFireExposed = false;
                // This keeps a wall from ending with no exposed face at all once both sides have
                // been cleared.
                if (!topIsFireExposed && !bottomIsFireExposed)
                {
                    topIsFireExposed = true;
                    bottomIsFireExposed = true;
                }

                // The fire time is read again from Model.FireSettings rather than from the base
                // settings object.
                var fireSettings = new FireTimeSettings(Model.FireSettings.FireTime, topIsFireExposed, bottomIsFireExposed, rightSideIsFireExposed, leftSideIsFireExposed);
                return fireSettings;
            }
            return settings;

        }

        /// <summary>
        /// Reads the partial safety factors and related values from the design settings and passes
        /// them to the ConcreteDesignSettings constructor by position, together with the converted
        /// design code, cot theta and relative humidity.
        /// </summary>
        private ConcreteDesignSettings GetConcreteDesignSettings()
        {
            var designCode = GetDesignCode(Model.DesignSettings.DesignCode);
            var cotTheta = Model.DesignSettings.CotTheta;
            var gC = Model.DesignSettings.ConcreteGammaC;
            var gS = Model.DesignSettings.ConcreteGammaS;
            var gCALS = Model.DesignSettings.ConcreteGammaCALS;
            var gCFire = Model.DesignSettings.ConcreteGammaCFire;
            var gSFireALS = Model.DesignSettings.ConcreteGammaSFireALS;
            var gCE = Model.DesignSettings.ConcreteGammaCE;
            var gCT = Model.DesignSettings.ConcreteGammaCFire;
            ConcreteDesignSettings designSettings = new(designCode, cotTheta, gC, gS, gCALS, gCFire, gSFireALS, gCE, Model.DesignSettings.RelativeHumidity, gCT, Model.DesignSettings.ConcreteGammaCTension);
            return designSettings;
        }

        /// <summary>
        /// A missing effective-length factor (normal or fire) defaults to 1. For example, LFactor
        /// null gives 1.0. The factor only affects the methods that take it in
        /// GetConcreteBucklingMethod.
        /// </summary>
        private ConcreteBucklingSettings GetConcreteBucklingSettings()
        {
            var l0Factor = Model.BucklingSettings.LFactor ?? 1;
            var l0fireFactor = Model.BucklingSettings.LFactorFire ?? 1;
            var bucklingMethod = GetConcreteBucklingMethod(Model.BucklingSettings.ConcreteBucklingMethod, l0Factor);
            var bucklingMethodFire = GetConcreteBucklingMethod(Model.BucklingSettings.ConcreteBucklingMethodFire, l0fireFactor);
            var model = new ConcreteBucklingSettings(bucklingMethod, bucklingMethodFire);

            return model;
        }

        /// <summary>
        /// The first matching type wins, so a properties type that derives from one tested earlier
        /// goes down the earlier branch. Any type not listed throws.
        /// </summary>
        private IConcreteSection GetSection()
        {
            if (ConcreteColumnProperties is RoundConcreteColumnProperties roundProperties)
            {
                return GetRoundSection(roundProperties);
            }
            else if (ConcreteColumnProperties is RectangularConcreteColumnProperties
                rectangularProperties)
            {
                return GetRectangularSection(rectangularProperties);
            }
            else if (ConcreteColumnProperties is ConcreteWallProperties
                wallProperties)
            {
                return GetWallSection(wallProperties);
            }
            else if (ConcreteColumnProperties is RectangularConcreteBeamProperties
                rectangularBeamProperties)
            {
                return GetRectangularBeamSection(rectangularBeamProperties);
            }

            throw new Exception("Invalid concrete type");
        }

        /// <summary>
        /// The parameter shares its name with the class property. Unqualified uses here mean the
        /// rectangular parameter, while this.ConcreteColumnProperties reads the base-typed property
        /// for reinforcement and stirrups.
        /// </summary>
        private IConcreteSection GetRectangularSection(RectangularConcreteColumnProperties ConcreteColumnProperties)
        {
            var concreteMaterial = GetConcreteMaterial();
            var reinforcementMaterial = GetReinforcementMaterial(this.ConcreteColumnProperties.LongitudinalReinforcement);
            var shearReinforcement = GetShearReinforcement();


            // With no stirrups the stirrup diameter is 0, so the section service places bars as if
            // they sat directly inside the cover.
            double stirrupDiameter = 0;
            if (this.ConcreteColumnProperties.Stirrups is not null) stirrupDiameter = this.ConcreteColumnProperties.Stirrups.Diameter;
            // Each entry is a bar position in the section plane plus its diameter. The services' X
            // and Y values are stored as the y and z positions.
            var rebarList = new List<(double yPosition, double zPosition, double rebarDiameter)>();
            //Add Corner Rebars
            var cornerRebars = _concreteSectionServices.
                GetCornersLongitudinalReinforcementForColumnCrossSection(
                    ConcreteColumnProperties.Depth,
                    ConcreteColumnProperties.Width,
                    ConcreteColumnProperties.Cover,
                    stirrupDiameter,
                    ConcreteColumnProperties.CornerRebarDiameter);
            // Corner bars use the corner diameter. The top/bottom and side calls below also
            // receive the corner diameter, presumably so those bars are placed relative to the
            // corners.
            foreach (var cornerRebar in cornerRebars) rebarList.Add((cornerRebar.X, cornerRebar.Y, ConcreteColumnProperties.CornerRebarDiameter));

            //Add top and bottom rebars
            var horisontalRebars = _concreteSectionServices.GetTopBottomLongitudinalReinforcementForColumnCrossSection(
                 ConcreteColumnProperties.Depth,
                 ConcreteColumnProperties.Width,
                 ConcreteColumnProperties.Cover,
                 stirrupDiameter,
                 ConcreteColumnProperties.CornerRebarDiameter,
                 ConcreteColumnProperties.NumberOfTopAndBottomRebars,
                 ConcreteColumnProperties.TopAndBottomRebarDiameter);
            // Top and bottom bars, in the requested number per face and with their own diameter.
            foreach (var horisontalRebar in horisontalRebars) rebarList.Add((horisontalRebar.X, horisontalRebar.Y, ConcreteColumnProperties.TopAndBottomRebarDiameter));

            //Add side rebars
            var veritcalRebars = _concreteSectionServices.GetSidesLongitudinalReinforcementForColumnCrossSection(
                 ConcreteColumnProperties.Depth,
                 ConcreteColumnProperties.Width,
                 ConcreteColumnProperties.Cover,
                 stirrupDiameter,
                 ConcreteColumnProperties.CornerRebarDiameter,
                 ConcreteColumnProperties.NumberOfSideRebars,
                 ConcreteColumnProperties.SideRebarDiameter);
            // Side bars on the remaining faces, each tagged with the side bar diameter.
            foreach (var veritcalRebar in veritcalRebars) rebarList.Add((veritcalRebar.X, veritcalRebar.Y, ConcreteColumnProperties.SideRebarDiameter));

            // All bar positions are combined with the reinforcement material, and the bars'
            // compression behaviour is chosen from the design settings.
            var finalRebars = _concreteSectionServices.GetLongitudinalReinforcement(reinforcementMaterial, rebarList, GetConfinedReinforcementForCompression());

            // The column section takes a single cover value and the optional stirrups, which may
            // be null when no stirrups are defined.
            var concreteSection = RectangularConcreteSection.Create(
                ConcreteColumnProperties.Depth,
                ConcreteColumnProperties.Width,
                concreteMaterial,
                finalRebars,
                shearReinforcement,
                ConcreteColumnProperties.Cover
                );
            return concreteSection;
        }


        /// <summary>
        /// Bars are arranged around the circle by the section service from the count, column
        /// diameter, bar diameter, cover and stirrup diameter. Unlike the rectangular service, this
        /// one's Y and Z values are used as the positions.
        /// </summary>
        private IConcreteSection GetRoundSection(RoundConcreteColumnProperties round)
        {
            var concreteMaterial = GetConcreteMaterial();
            // A column without stirrups places its bars with a stirrup diameter of 0.
            var stirrupDiameter = round.Stirrups?.Diameter ?? 0;
            var rebars = _concreteSectionServices.
                GetLongitudinalReinforcementForCircularCrossSection(
                round.NumberRebars,
                round.Diameter,
                round.RebarDiameter,
                round.Cover,
                stirrupDiameter);
            var rebarList = new List<(double yPosition, double zPosition, double rebarDiameter)>();
            foreach (var rebar in rebars) rebarList.Add((rebar.Y, rebar.Z, round.RebarDiameter));
            var reinforcementMaterial = GetReinforcementMaterial(ConcreteColumnProperties.LongitudinalReinforcement);
            var finalRebars = _concreteSectionServices.GetLongitudinalReinforcement(reinforcementMaterial, rebarList, GetConfinedReinforcementForCompression());
            // Circular stirrups may be null. They are passed to the section as they are.
            var stirrup = GetCircularShearReinforcement(round);
            var concreteSection = new CircularConcreteSection(
                round.Diameter,
                concreteMaterial,
                finalRebars,
                stirrup,
                round.Cover);

            return concreteSection;
        }

        /// <summary>
        /// Models a wall as a unit-width strip, with one bar net near one face and an optional
        /// second net measured from the opposite face. No shear reinforcement is passed.
        /// </summary>
        private IConcreteSection GetWallSection(ConcreteWallProperties wall)
        {
            var concreteMaterial = GetConcreteMaterial();
            var reinforcementMaterial = GetReinforcementMaterial(ConcreteColumnProperties.LongitudinalReinforcement);

            List<(double yPosition, double zPosition, double rebarDiameter)> rebarList = new();

            // The 1 is the strip width, and the primary net is placed at its DistanceFromEdge from
            // the face where positions start.
            var primaryrebars = _concreteSectionServices.GetLongitudinalReinforcementForWall(wall.Thickness, 1,
                wall.PrimaryRebarNet.Spacing, wall.PrimaryRebarNet.Diameter,
                wall.PrimaryRebarNet.DistanceFromEdge);
            foreach (var rebar in primaryrebars) rebarList.Add((rebar.X, rebar.Y, rebar.diameter));


            if (wall.SecondaryRebarNet is not null)
            {
                // The secondary net's offset is measured from the other face. With a 200 thickness
                // and a 40 edge distance, the primary net sits at 40 and the secondary at 200 − 40
                // = 160.
                var secondaryRebars = _concreteSectionServices.GetLongitudinalReinforcementForWall(wall.Thickness, 1,
                   wall.SecondaryRebarNet.Spacing, wall.SecondaryRebarNet.Diameter,
                   wall.Thickness - wall.SecondaryRebarNet.DistanceFromEdge);
                foreach (var rebar in secondaryRebars) rebarList.Add((rebar.X, rebar.Y, rebar.diameter));
            }
            var finalRebars = _concreteSectionServices.GetLongitudinalReinforcement(reinforcementMaterial, rebarList, GetConfinedReinforcementForCompression());
            // The single wall cover is wrapped in a cover model, and null means no stirrups.
            var concreteSection = RectangularConcreteSection.CreateUnitWidth(wall.Thickness, concreteMaterial, finalRebars, null, new ConcreteCoverModel(wall.Cover));
            return concreteSection;
        }

        /// <summary>
        /// Rebar layers are given as top and bottom lists, each layer placed by its own count,
        /// diameter and edge distance. Covers may differ for the top, bottom and sides.
        /// </summary>
        private IConcreteSection GetRectangularBeamSection(RectangularConcreteBeamProperties concreteBeam)
        {
            var concreteMaterial = GetConcreteMaterial();
            var reinforcementMaterial = GetReinforcementMaterial(concreteBeam.LongitudinalReinforcement);

            double stirrupDiameter = 0;
            if (concreteBeam.Stirrups is not null) stirrupDiameter = concreteBeam.Stirrups.Diameter;

            var rebarList = new List<(double yPosition, double zPosition, double rebarDiameter)>();
            // Top layers are positioned at DistanceFromEdge measured from the top face.
            foreach (var rebarLayer in concreteBeam.TopRebars)
            {
                foreach (var rebars in _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                    concreteBeam.Depth,
                    concreteBeam.Width,
                    new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                    stirrupDiameter,
                    rebarLayer.NumberOfRebars,
                    rebarLayer.Diameter,
                    rebarLayer.DistanceFromEdge))
                {
                    rebarList.Add((rebars.X, rebars.Y, rebarLayer.Diameter));
                }
            }

            // Bottom layers are measured from the bottom face. With a depth of 500 and a distance
            // of 50, the position passed is 450.
            foreach (var rebarLayer in concreteBeam.BottomRebars)
            {
                foreach (var rebars in _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                    concreteBeam.Depth,
                    concreteBeam.Width,
                    new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                    stirrupDiameter,
                    rebarLayer.NumberOfRebars,
                    rebarLayer.Diameter,
                    concreteBeam.Depth - rebarLayer.DistanceFromEdge))
                {
                    rebarList.Add((rebars.X, rebars.Y, rebarLayer.Diameter));
                }
            }

            // Stirrups enter this section twice: as drawn legs from GetStirrupsDrawModel and as a
            // spacing from GetSpacingOfStirrups, which is 0 when there are no stirrups.
            var finalRebars = _concreteSectionServices.GetLongitudinalReinforcement(reinforcementMaterial, rebarList, GetConfinedReinforcementForCompression());
            var concreteSection = new RectangularConcreteSection(
                concreteBeam.Depth,
                concreteBeam.Width,
                concreteMaterial,
                finalRebars,
                GetStirrupsDrawModel(concreteBeam),
                new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                GetSpacingOfStirrups(concreteBeam));
            return concreteSection;
        }


        /// <summary>
        /// Standard classes are looked up by name, and the model's aggregate size then overwrites
        /// dg on the returned material. Custom classes are built from the compressive strength,
        /// cement class and aggregate data. Any other class throws.
        /// </summary>
        private ConcreteMaterial GetConcreteMaterial()
        {
            ConcreteMaterial concreteMaterial;
            if (ConcreteColumnProperties.ConcreteStrengthClass is StandardConcreteStrengthClass standardConcreteStrengthClass)
            {
                concreteMaterial = _concreteMaterialService.GetConcreteMaterial(standardConcreteStrengthClass.Name);
                concreteMaterial.dg = standardConcreteStrengthClass.AggregateSize;
            }
            else if (ConcreteColumnProperties.ConcreteStrengthClass is CustomConcreteStrengthClass customConcreteStrengthClass)
            {
                concreteMaterial = new ConcreteMaterial(
                    "Custom",
                    customConcreteStrengthClass.CompressiveStrength,
                    GetCementClass(customConcreteStrengthClass.CementClass),
                    customConcreteStrengthClass.AggregateSize, GetConcreteAggregates(customConcreteStrengthClass.AggregateType));
            }
            else
            {
                throw new Exception("can not convert concrete material");
            }

            return concreteMaterial;
        }

        /// <summary>
        /// Maps the library aggregate enum to the concrete library enum. Any value other than the
        /// two listed throws.
        /// </summary>
        private ConcreteAggregates GetConcreteAggregates(Library.Models.Enums.ConcreteAggregate concreteAggregate) => concreteAggregate switch
        {
            Library.Models.Enums.ConcreteAggregate.Siliceous => ConcreteAggregates.Siliceous,
            Library.Models.Enums.ConcreteAggregate.Calcareous => ConcreteAggregates.Calcareous,
            _ => throw new Exception("Unable to convert concrete aggregate")
        };


        /// <summary>
        /// One-to-one mapping of cement classes S, N and R. Any other value throws.
        /// </summary>
        private CementClass GetCementClass(Library.Models.Enums.CementClass cementClass) => cementClass switch
        {
            Library.Models.Enums.CementClass.ClassS => CementClass.ClassS,
            Library.Models.Enums.CementClass.ClassN => CementClass.ClassN,
            Library.Models.Enums.CementClass.ClassR => CementClass.ClassR,
            _ => throw new Exception("Unable to convert cement class"),
        };
        /// <summary>
        /// Standard reinforcement is looked up by name. Custom reinforcement is built from its
        /// yield strength and Young's modulus with steel class C and the type mapped below. Any
        /// other subtype throws.
        /// </summary>
        private ReinforcementMaterial GetReinforcementMaterial(Reinforcement reinforcement)
        {
            ReinforcementMaterial reinforcementMaterial;
            if (reinforcement is StandardReinforcement standardReinforcement)
            {
                reinforcementMaterial = _reinforcementMaterialServices.GetReinforcementMaterial(standardReinforcement.Name);
            }
            else if (reinforcement is CustomReinforcement customReinforcement)
            {
                reinforcementMaterial = new ReinforcementMaterial(
                    "Custom",
                    customReinforcement.YieldStrength,
                    customReinforcement.YoungsModulus,
                    ReinforcingSteelClass.ClassC,
                    GetReinforceingType(customReinforcement.Type),
                    "ϕ"
                );
            }
            else
            {
                throw new Exception("Unable to convert reinforcement materail");
            }

            return reinforcementMaterial;
        }

        /// <summary>
        /// Maps the three library reinforcement types to the concrete library steel types. Any
        /// other value throws.
        /// </summary>
        private ReinforceingSteelType GetReinforceingType(Library.Models.Enums.ReinforcementType reinforcementType) => reinforcementType switch
        {
            Library.Models.Enums.ReinforcementType.HotRolled => ReinforceingSteelType.HotRolled,
            Library.Models.Enums.ReinforcementType.ColdWorked => ReinforceingSteelType.ColdWorked,
            Library.Models.Enums.ReinforcementType.Quenched => ReinforceingSteelType.Quenched,
            _ => throw new Exception("Unable to convert reinforcement type"),
        };

        /// <summary>
        /// Returns null when the column has no stirrups, and the callers pass that null on to the
        /// section. Otherwise the stirrup diameter, spacing and material are taken from the stirrup
        /// definition itself, not from the longitudinal bars.
        /// </summary>
        private ShearReinforcement? GetShearReinforcement()
        {
            if (ConcreteColumnProperties.Stirrups is not null)
            {
                Rebar rebar = new(ConcreteColumnProperties.Stirrups.Diameter);
                ShearReinforcement shearReinforcement = new(rebar, ConcreteColumnProperties.Stirrups.Spacing, GetReinforcementMaterial(ConcreteColumnProperties.Stirrups.Material));
                return shearReinforcement;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Gives the stirrup spacing, or 0 when there are no stirrups. Because of the Max with 0, a
        /// negative spacing would also come out as 0. For example, a spacing of 150 returns 150.
        /// </summary>
        private double GetSpacingOfStirrups(RectangularConcreteBeamProperties concreteBeam)
        {
            double maxSpacing = 0;
            if (concreteBeam.Stirrups is not null)
            {
                maxSpacing = Math.Max(concreteBeam.Stirrups.Spacing, maxSpacing);
            }

            return maxSpacing;
        }

        /// <summary>
        /// Produces one drawable stirrup segment, with its start and end coordinates, per leg pair
        /// returned by the layout service. When the beam has no stirrups the list is empty.
        /// </summary>
        private List<RectangularShearReinforcement> GetStirrupsDrawModel(RectangularConcreteBeamProperties concreteBeam)
        {
            List<RectangularShearReinforcement> reinforcements = new();
            if (concreteBeam.Stirrups is null) return reinforcements;

            List<(Coordinate startPosition, Coordinate endPosition)> stirrupsLayout = new();
            if (concreteBeam.Stirrups is not null)
            {
                double maxDiameterLongitudinalRebar = 0;
                // The largest bar diameter over all top and bottom layers, or 0 when there are
                // none. The Any check keeps Max from being called on an empty sequence, which
                // would throw.
                if (concreteBeam.TopRebars.Any() || concreteBeam.BottomRebars.Any()) maxDiameterLongitudinalRebar = concreteBeam.TopRebars.Concat(concreteBeam.BottomRebars).Max(item => item.Diameter);
                var yPositionsLongitudinalReinforcement = GetAllYPositionLongitudinalRebars(concreteBeam);
                // Four-legged layouts use the longitudinal bar positions and the largest bar
                // diameter to place the inner legs. Two-legged layouts use a single outer stirrup
                // based only on the section size and covers.
                if (concreteBeam.FourLeggedStirrups)
                {
                    stirrupsLayout = _shearReinforcementLayupService.
                        Get4LeggedShearReinforcementLayupRectangularConcreteSection(
                        concreteBeam.Depth,
                        concreteBeam.Width,
                        new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                        yPositionsLongitudinalReinforcement,
                        maxDiameterLongitudinalRebar,
                        concreteBeam.Stirrups.Diameter);
                }
                else
                {
                    stirrupsLayout = new List<(Coordinate startPosition, Coordinate endPosition)> { _shearReinforcementLayupService.Get2LeggedShearReinforcementLayupRectangularConcreteSection(concreteBeam.Depth, concreteBeam.Width, new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides)) };
                }
            }

            // Every segment gets its own ShearReinforcement with the same diameter, spacing and
            // material.
            foreach (var item in stirrupsLayout)
            {
                var spacing = concreteBeam.Stirrups.Spacing;
                var diameter = concreteBeam.Stirrups.Diameter;
                reinforcements.Add(
                new RectangularShearReinforcement(new ShearReinforcement(new Rebar(diameter), spacing, GetReinforcementMaterial(concreteBeam.Stirrups.Material)), item.startPosition, item.endPosition));

            }
            return reinforcements;
        }
        /// <summary>
        /// Like GetShearReinforcement, but for a round column. It gives null without stirrups and
        /// otherwise uses the stirrup's own material.
        /// </summary>
        private CircularShearReinfocement? GetCircularShearReinforcement(RoundConcreteColumnProperties round)
        {
            if (round.Stirrups is not null)
            {
                Rebar rebar = new(round.Stirrups.Diameter);
                CircularShearReinfocement stirrup = new(rebar, round.Stirrups.Spacing, GetReinforcementMaterial(round.Stirrups.Material));
                return stirrup;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the library imperfection directions to the solver ones (none, strong axis, weak
        /// axis). Any other value throws.
        /// </summary>
        private ImperfectionType GetImperfection(Library.Models.Enums.ImperfectionType imperfectionType) => imperfectionType switch
        {
            Library.Models.Enums.ImperfectionType.None => Solver.Enums.ImperfectionType.None,
            Library.Models.Enums.ImperfectionType.StrongAxis => Solver.Enums.ImperfectionType.StrongAxis,
            Library.Models.Enums.ImperfectionType.WeakAxis => Solver.Enums.ImperfectionType.WeakAxis,
            _ => throw new Exception("Invalid imperfection type")
        };

        /// <summary>
        /// Makes the same placement calls, with the same arguments, as GetRectangularBeamSection,
        /// so the positions handed to the stirrup layout are those of the bars in the section. Only
        /// the X coordinate of each bar is kept, top layers first, then bottom layers.
        /// </summary>
        private List<double> GetAllYPositionLongitudinalRebars(RectangularConcreteBeamProperties concreteBeam)
        {
            var yPositions = new List<double>();
            double stirrupDiameter = concreteBeam.Stirrups?.Diameter ?? 0;
            foreach (var rebarLayer in concreteBeam.TopRebars)
            {
                var rebars = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                 concreteBeam.Depth,
                 concreteBeam.Width,
                 new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                 stirrupDiameter,
                 rebarLayer.NumberOfRebars,
                 rebarLayer.Diameter,
                 rebarLayer.DistanceFromEdge);
                // Only X is collected, the coordinate that the four-legged stirrup layout takes as
                // its list of bar positions.
                yPositions.AddRange(rebars.Select(item => item.X));
            }
            foreach (var rebarLayer in concreteBeam.BottomRebars)
            {
                var rebars = _concreteSectionServices.GetLongitudinalReinforcementForRectangularCrossSection(
                 concreteBeam.Depth,
                 concreteBeam.Width,
                 new ConcreteCoverModel(concreteBeam.CoverTop, concreteBeam.CoverBottom, concreteBeam.CoverSides),
                 stirrupDiameter,
                 rebarLayer.NumberOfRebars,
                 rebarLayer.Diameter,
                 concreteBeam.Depth - rebarLayer.DistanceFromEdge);
                yPositions.AddRange(rebars.Select(item => item.X));
            }
            return yPositions;
        }

        /// <summary>
        /// Maps the model's use-rebars-in-compression option to the solver method: Auto, Yes to
        /// True, No to False. Any other value throws.
        /// </summary>
        private ConfinedReinforcementForCompressionMethod GetConfinedReinforcementForCompression()
        {
            var useRebarsInCompression = Model.DesignSettings.UseRebarsInCompression;
            return useRebarsInCompression switch
            {
                Library.Models.Enums.UseRebarsInCompressionOptions.Auto => ConfinedReinforcementForCompressionMethod.Auto,
                Library.Models.Enums.UseRebarsInCompressionOptions.Yes => ConfinedReinforcementForCompressionMethod.True,
                Library.Models.Enums.UseRebarsInCompressionOptions.No => ConfinedReinforcementForCompressionMethod.False,
                _ => throw new Exception("Unable to convert useREbarsInCompression")
            };

        }

        /// <summary>
        /// The general method carries no length factor. The manual-stiffness general method and the
        /// nominal-stiffness method both carry the effective-length factor. For example,
        /// NominalStiffness with a factor of 0.7 becomes a manual-stiffness object holding
        /// NominalStiffness and 0.7.
        /// </summary>
        internal static ConceteBuckling GetConcreteBucklingMethod(Library.Models.Enums.ConcreteBucklingMethod concreteBucklingMethod, double LFactor) =>
          concreteBucklingMethod switch
          {
              Library.Models.Enums.ConcreteBucklingMethod.GeneralMethod => new ConceteBuckling(),
              Library.Models.Enums.ConcreteBucklingMethod.GeneralMethodManual => new ConceteBucklingManualStiffness(ConcreteBucklingMethod.GeneralMethod, LFactor),
              Library.Models.Enums.ConcreteBucklingMethod.NominalStiffness => new ConceteBucklingManualStiffness(ConcreteBucklingMethod.NominalStiffness, LFactor),
              _ => throw new Exception("Unknown Concrete Buckling method")
          };
    }
}
