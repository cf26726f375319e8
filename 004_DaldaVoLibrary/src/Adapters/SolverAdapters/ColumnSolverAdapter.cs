/*
 * Translates a library column model into solver input objects, then maps the solver's column
 * result back into library result objects. The builder methods (GetLoadCases, the four combination
 * getters and GetSupports) fill three dictionaries that link each library object to the solver
 * object made from it. ConvertResult later uses those dictionaries to find the solver counterpart
 * of each library load case, combination and support, and then picks the matching solver result
 * with ==. GetLoadCases must therefore run before any combination getter, GetSupports before any
 * reaction conversion, and both before ConvertResult. LoadCombinationDictionary is only ever added
 * to with Dictionary.Add, so building the same combination list twice on one adapter throws
 * ArgumentException.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Supports;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.Results;
using LoadCaseResult = DaldaVo.Library.Models.Results.LoadCaseResult;
using Reaction = DaldaVo.Library.Models.Results.Reaction;
using Support = DaldaVo.Solver.Models.Supports.Support;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.LoadCases;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Supports;
using DaldaVo.Solver.Models.LoadCombinations;
using SupportCondition = DaldaVo.Library.Models.Supports.SupportCondition;
using LoadCase = DaldaVo.Solver.Models.LoadCases.LoadCase;
using LoadCombination = DaldaVo.Solver.Models.LoadCombinations.LoadCombination;
using SLSLoadCombination = DaldaVo.Solver.Models.LoadCombinations.SLSLoadCombination;

namespace DaldaVo.Library.Adapters.SolverAdapters;

/// <summary>
/// Base for column adapters: a subclass supplies GetCalculationModel and can override the virtual
/// builders and result converters. The solver objects handed to the solver must be the same ones
/// stored in the dictionaries here, because results are matched to them with ==.
/// </summary>
internal abstract class ColumnSolverAdapter
{
    protected ColumnSolverAdapter(DaldaVoModel model) => this.Model = model;
    protected DaldaVo.Library.Models.DaldaVoModel Model { get; set; }
    /// <summary>
    /// Stays null until ConvertResult stores the solver output. Every result getter that reads it
    /// throws if it is still null.
    /// </summary>
    protected DaldaVo.Solver.Models.Results.ColumnResult? CalculationResult { get; set; }
    /// <summary>
    /// Keyed by library support and rebuilt by GetSupports. GetReactions reads it to find which
    /// solver support each reaction belongs to.
    /// </summary>
    protected Dictionary<Library.Models.Supports.Support, Support> SupportDictionary { get; set; } = new();
    /// <summary>
    /// Shared by ULS, SLS, ALS and fire combinations alike. Nothing here clears it, unlike the
    /// other two dictionaries.
    /// </summary>
    protected Dictionary<Library.Models.LoadCombinations.LoadCombination, LoadCombination> LoadCombinationDictionary { get; set; } = new();
    /// <summary>
    /// Rebuilt by GetLoadCases. GetLoadCaseWithFactor and GetLoadCaseResult read it, so
    /// combinations and load case results both depend on it being filled first.
    /// </summary>
    protected Dictionary<Library.Models.LoadCases.LoadCase, DaldaVo.Solver.Models.LoadCases.LoadCase> LoadCaseDictionary { get; set; } = [];

    internal abstract DaldaVo.Solver.Models.Column GetCalculationModel();

    /// <summary>
    /// Stores the solver result before anything else, because each of the six getters reads
    /// CalculationResult and would throw while it is null. SelfWeight is passed through unchanged.
    /// </summary>
    internal virtual DaldaVoResult ConvertResult(DaldaVo.Solver.Models.Results.ColumnResult calculationResult)
    {
        this.CalculationResult = calculationResult;

        var loadingResult = this.GetAllLoadsResult();
        var loadCaseResults = this.GetLoadCaseResults();
        var ulsLoadCombinationResults = this.GetULSLoadCombinationResults();
        var slsLoadCombinationResults = this.GetSLSLoadCombinationResults();
        var alsLoadCombinationResults = this.GetALSLoadCombinationResults();
        var fireLoadCombinationResults = this.GetFireLoadCombinationResults();
        return new DaldaVoResult(
            calculationResult.SelfWeight,
            loadingResult,
            loadCaseResults,
            ulsLoadCombinationResults,
            slsLoadCombinationResults,
            alsLoadCombinationResults,
            fireLoadCombinationResults);
    }

    /// <summary>
    /// Clears the load case map, then converts every load case in model order, with no IsLoaded
    /// filter. Both the returned list and the map hold the same solver instances.
    /// </summary>
    protected IEnumerable<LoadCase> GetLoadCases()
    {
        var loadCases = new List<LoadCase>();
        this.LoadCaseDictionary.Clear();
        foreach (var loadCase in this.Model.LoadCases)
        {
            var calculationLoadCase = this.GetLoadCase(loadCase);
            loadCases.Add(calculationLoadCase);
            this.LoadCaseDictionary.Add(loadCase, calculationLoadCase);
        }

        return loadCases;
    }

    /// <summary>
    /// Only combinations whose IsLoaded() is true are converted. GetULSLoadCombinationResults
    /// applies the same filter, so each combination it converts has a map entry, provided IsLoaded
    /// gives the same answer both times.
    /// </summary>
    protected virtual IEnumerable<LoadCombination> GetULSLoadCombinations()
    {
        List<LoadCombination> loadCombinations = new();
        foreach (var loadCombination in this.Model.ULSLoadCombinations.Where(item => item.IsLoaded()))
        {
            var loadCasesWithFactors = this.GetLoadCasesWithFactors(loadCombination.LoadCasesAndFactors);
            var calculationLoadCombination = new LoadCombination(loadCasesWithFactors, loadCombination.Name);
            loadCombinations.Add(calculationLoadCombination);
            this.LoadCombinationDictionary.Add(loadCombination, calculationLoadCombination);
        }
        return loadCombinations;
    }

    /// <summary>
    /// Besides the factors, each SLS combination carries its DeflectionCheck flag and
    /// DeflectionLimit. The List&lt;SLSLoadCombination&gt; is returned as
    /// IEnumerable&lt;ISLSLoadCombination&gt; through interface covariance.
    /// </summary>
    protected virtual IEnumerable<ISLSLoadCombination> GetSLSLoadCombinations()
    {
        List<SLSLoadCombination> loadCombinations = new();
        foreach (var loadCombination in this.Model.SLSLoadCombinations.Where(item => item.IsLoaded()))
        {
            var loadCasesWithFactors = this.GetLoadCasesWithFactors(loadCombination.LoadCasesAndFactors);
            var calculationLoadCombination = new SLSLoadCombination(loadCasesWithFactors, loadCombination.DeflectionCheck, loadCombination.DeflectionLimit, loadCombination.Name);
            loadCombinations.Add(calculationLoadCombination);
            this.LoadCombinationDictionary.Add(loadCombination, calculationLoadCombination);
        }
        return loadCombinations;
    }

    /// <summary>
    /// Same pattern as ULS. The loaded-only filter matches the one in GetALSLoadCombinationResults.
    /// </summary>
    protected virtual IEnumerable<LoadCombination> GetALSLoadCombinations()
    {
        List<LoadCombination> loadCombinations = new();
        foreach (var loadCombination in this.Model.ALSLoadCombinations.Where(item => item.IsLoaded()))
        {
            var loadCasesWithFactors = this.GetLoadCasesWithFactors(loadCombination.LoadCasesAndFactors);
            var calculationLoadCombination = new LoadCombination(loadCasesWithFactors, loadCombination.Name);
            loadCombinations.Add(calculationLoadCombination);
            this.LoadCombinationDictionary.Add(loadCombination, calculationLoadCombination);
        }
        return loadCombinations;
    }

    /// <summary>
    /// Same pattern as ULS. The loaded-only filter matches the one in
    /// GetFireLoadCombinationResults.
    /// </summary>
    protected virtual IEnumerable<LoadCombination> GetFireLoadCombinations()
    {
        List<LoadCombination> loadCombinations = new();
        foreach (var loadCombination in this.Model.FireLoadCombinations.Where(item => item.IsLoaded()))
        {
            var loadCasesWithFactors = this.GetLoadCasesWithFactors(loadCombination.LoadCasesAndFactors);
            var calculationLoadCombination = new LoadCombination(loadCasesWithFactors, loadCombination.Name);
            loadCombinations.Add(calculationLoadCombination);
            this.LoadCombinationDictionary.Add(loadCombination, calculationLoadCombination);
        }
        return loadCombinations;
    }

    /// <summary>
    /// Clears and rebuilds the support map from active supports only. GetReactions walks
    /// GetAllActiveSupports again, so the active set must not change between building the model and
    /// converting results.
    /// </summary>
    protected IEnumerable<Support> GetSupports()
    {
        var calculationSupports = new List<Support>();
        this.SupportDictionary.Clear();
        foreach (var support in this.Model.Supports.GetAllActiveSupports())
        {
            var calculationSupport = this.GetSupport(support);
            this.SupportDictionary.Add(support, calculationSupport);
            calculationSupports.Add(calculationSupport);
        }

        return calculationSupports;
    }

    /// <summary>
    /// Fixed maps to SimpleSupportCondition(true) and Free to SimpleSupportCondition(false). Spring
    /// maps to a solver spring only when the object really is a library SpringSupportCondition, and
    /// its stiffness is copied across. Any other type, or a Spring type on another class, throws
    /// NotImplementedException.
    /// </summary>
    protected ISupportCondition GetSupportCondition(SupportCondition supportCondition)
    {
        if (supportCondition.Type == Library.Models.Enums.SupportConditionType.Fixed)
            return new SimpleSupportCondition(true);
        if (supportCondition.Type == Library.Models.Enums.SupportConditionType.Free)
            return new SimpleSupportCondition(false);
        if (supportCondition.Type == Library.Models.Enums.SupportConditionType.Spring && supportCondition is Library.Models.Supports.SpringSupportCondition springSupportCondition)
            return new DaldaVo.Solver.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
        throw new NotImplementedException();
    }

    /// <summary>
    /// Maps the three supported code variants one to one. Any other value throws an Exception that
    /// carries the code's Name.
    /// </summary>
    protected DaldaVo.Solver.Enums.DesignCode GetDesignCode(Library.Models.Enums.DesignCode designCode)
    {
        if (designCode == Library.Models.Enums.DesignCode.Eurocode)
            return DaldaVo.Solver.Enums.DesignCode.EuroCode;
        if (designCode == Library.Models.Enums.DesignCode.EurocodeDKNA)
            return DaldaVo.Solver.Enums.DesignCode.EuroCodeWithDanishNationalAnnex;
        if (designCode == Library.Models.Enums.DesignCode.EurocodeSSNA)
            return DaldaVo.Solver.Enums.DesignCode.EuroCodeWithSwedishNationalAnnex;
        throw new Exception(designCode.Name + " not found in converter");
    }

    /// <summary>
    /// The weak axis restraint is mapped case by case, and an unlisted value throws. The strong
    /// axis and twist restraint flags pass through unchanged. The strong axis load attack point
    /// goes through GetLoadAttackPoint.
    /// </summary>
    protected BucklingSettings GetBucklingSettings()
    {
        Solver.Enums.WeakAxisRestraint weakAxisRestraint;
        switch (this.Model.BucklingSettings.WeakAxisRestrained)
        {
            case Library.Models.Enums.WeakAxisRestraint.Free:
                weakAxisRestraint = Solver.Enums.WeakAxisRestraint.Free;
                break;
            case Library.Models.Enums.WeakAxisRestraint.Restraint:
                weakAxisRestraint = Solver.Enums.WeakAxisRestraint.Restraint;
                break;
            case Library.Models.Enums.WeakAxisRestraint.TopRestraint:
                weakAxisRestraint = Solver.Enums.WeakAxisRestraint.TopRestraint;
                break;
            case Library.Models.Enums.WeakAxisRestraint.BottomRestraint:
                weakAxisRestraint = Solver.Enums.WeakAxisRestraint.BottomRestraint;
                break;
            default:
                throw new Exception("Invalid weak axis restraint type");
        }

        var settings = new BucklingSettings(weakAxisRestraint, this.Model.BucklingSettings.StrongAxisRestrained, this.Model.BucklingSettings.TwistRestrained, this.GetLoadAttackPoint(this.Model.BucklingSettings.StrongAxisLoadAttackPoint));
        return settings;
    }

    /// <summary>
    /// If no side is marked as exposed, all four sides are treated as exposed. For example, four
    /// false flags become four true flags, while top = true with the rest false is passed on as
    /// given. FireTime is copied unchanged.
    /// </summary>
    protected virtual FireTimeSettings GetFireTimeSettings()
    {
        var topSideFireExposed = this.Model.FireSettings.TopFireExposed;
        var downSidedFireExposed = this.Model.FireSettings.BottomFireExposed;
        var rightSideFireExposed = this.Model.FireSettings.RightSideFireExposed;
        var leftSideFireExposed = this.Model.FireSettings.LeftSideFireExposed;
        if (!topSideFireExposed && !downSidedFireExposed && !rightSideFireExposed && !leftSideFireExposed)
        {
            topSideFireExposed = true;
            downSidedFireExposed = true;
            rightSideFireExposed = true;
            leftSideFireExposed = true;
        }
        var fireTimeSettings = new FireTimeSettings(this.Model.FireSettings.FireTime, topSideFireExposed, downSidedFireExposed, rightSideFireExposed, leftSideFireExposed);
        return fireTimeSettings;
    }

    /// <summary>
    /// The first-order result is always converted. The second-order result becomes a second
    /// FEAResult only when the solver produced one, and otherwise stays null.
    /// </summary>
    protected virtual AllLoadsResult GetAllLoadsResult()
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        var calculationLoadingResult = this.CalculationResult.AllLoadsResults;
        var firstOrder = this.GetFEAResult(calculationLoadingResult.FirstOrderResult);
        FEAResult? secondOrder = null;
        if (calculationLoadingResult.SecondOrderResult is not null)
        {
            secondOrder = this.GetFEAResult(calculationLoadingResult.SecondOrderResult);
        }
        return new AllLoadsResult(firstOrder, secondOrder, true);
    }

    /// <summary>
    /// Walks the same loaded fire combinations that GetFireLoadCombinations converted, so each one
    /// can be looked up in LoadCombinationDictionary.
    /// </summary>
    protected IEnumerable<FireLoadCombinationResult> GetFireLoadCombinationResults()
    {
        List<FireLoadCombinationResult> results = new();
        foreach (var loadCombination in this.Model.FireLoadCombinations.Where(item => item.IsLoaded()))
        {
            results.Add(this.GetFireLoadCombinationResult(loadCombination));
        }
        return results;
    }

    /// <summary>
    /// Produces one result per load case in the model, in model order. A load case missing from
    /// LoadCaseDictionary makes GetLoadCaseResult throw.
    /// </summary>
    protected IEnumerable<Library.Models.Results.LoadCaseResult> GetLoadCaseResults()
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        var results = new List<Library.Models.Results.LoadCaseResult>();
        foreach (var loadcase in this.Model.LoadCases)
        {
            results.Add(this.GetLoadCaseResult(loadcase, this.CalculationResult.LoadCaseResults));
        }
        return results;
    }

    /// <summary>
    /// Filters with IsLoaded() exactly as GetSLSLoadCombinations did, so each lookup in
    /// GetSLSLoadCombinationResult finds a stored solver combination.
    /// </summary>
    protected IEnumerable<SLSLoadCombinationResult> GetSLSLoadCombinationResults()
    {
        List<SLSLoadCombinationResult> results = new();
        foreach (var loadCombination in this.Model.SLSLoadCombinations.Where(item => item.IsLoaded()))
        {
            results.Add(this.GetSLSLoadCombinationResult(loadCombination));
        }
        return results;
    }

    /// <summary>
    /// Filters with IsLoaded() exactly as GetULSLoadCombinations did, so each lookup in
    /// GetULSLoadCombinationResult finds a stored solver combination.
    /// </summary>
    protected IEnumerable<ULSLoadCombinationResult> GetULSLoadCombinationResults()
    {
        List<ULSLoadCombinationResult> results = new();
        foreach (var loadCombination in this.Model.ULSLoadCombinations.Where(item => item.IsLoaded()))
        {
            results.Add(this.GetULSLoadCombinationResult(loadCombination));
        }
        return results;
    }

    /// <summary>
    /// Goes from the library combination to its solver combination through the map, then takes the
    /// first solver ULS result whose LoadCombination equals it. A missing map entry throws
    /// Exception, and a missing solver result makes First throw InvalidOperationException.
    /// </summary>
    protected virtual ULSLoadCombinationResult GetULSLoadCombinationResult(Library.Models.LoadCombinations.LoadCombination loadCombination)
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        if (!this.LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            throw new Exception();
        // Searches only ULSLoadCombinationResults, so a combination stored from another list would
        // not be found here.
        var posLoadingResult = this.CalculationResult.ULSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);
        var firstOrder = this.GetFEAResult(posLoadingResult.FirstOrderSectionalForces);
        FEAResult? secondOrder = null;
        if (posLoadingResult.SecondOrderSectionalForces is not null)
        {
            secondOrder = this.GetFEAResult(posLoadingResult.SecondOrderSectionalForces);
        }
        return new ULSLoadCombinationResult(loadCombination, firstOrder, secondOrder, true);
    }

    /// <summary>
    /// Walks the same loaded ALS combinations that GetALSLoadCombinations stored in the map.
    /// </summary>
    protected IEnumerable<ALSLoadCombinationResult> GetALSLoadCombinationResults()
    {
        List<ALSLoadCombinationResult> results = new();
        foreach (var loadCombination in this.Model.ALSLoadCombinations.Where(item => item.IsLoaded()))
        {
            results.Add(this.GetALSLoadCombinationResult(loadCombination));
        }
        return results;
    }

    /// <summary>
    /// Same lookup chain as ULS, but it searches ALSLoadCombinationResults. Second-order forces are
    /// converted only when present.
    /// </summary>
    protected virtual ALSLoadCombinationResult GetALSLoadCombinationResult(Library.Models.LoadCombinations.LoadCombination loadCombination)
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        if (!this.LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            throw new Exception();
        var posLoadingResult = this.CalculationResult.ALSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);
        var firstOrder = this.GetFEAResult(posLoadingResult.FirstOrderSectionalForces);
        FEAResult? secondOrder = null;
        if (posLoadingResult.SecondOrderSectionalForces is not null)
        {
            secondOrder = this.GetFEAResult(posLoadingResult.SecondOrderSectionalForces);
        }
        return new ALSLoadCombinationResult(loadCombination, firstOrder, secondOrder, true);
    }

    /// <summary>
    /// Pairs the converted sectional forces with the converted reactions for one analysis, either
    /// first or second order.
    /// </summary>
    protected FEAResult GetFEAResult(SectionalForcesResults sectionalForcesResults)
    {
        var sectionalForces = this.GetSectionalForceResults(sectionalForcesResults.SectionalForces);
        var reactions = this.GetReactions(sectionalForcesResults.Reactions);
        return new FEAResult(sectionalForces, reactions);
    }

    /// <summary>
    /// Reactions come out in the order of the model's active supports, not the solver's order. Each
    /// solver reaction is found by matching its Support against the solver support stored for that
    /// library support.
    /// </summary>
    protected IEnumerable<Reaction> GetReactions(IEnumerable<Solver.Models.Results.Reaction> reactions)
    {
        var list = new List<Reaction>();
        foreach (var support in this.Model.Supports.GetAllActiveSupports())
        {
            // TryGetValue leaves calculationSupport null when the support was never built, for
            // example when GetSupports did not run or the support became active later. The next
            // check turns that into an exception.
            this.SupportDictionary.TryGetValue(support, out var calculationSupport);
            if (calculationSupport is null)
                throw new Exception("No calculation support found");

            // First throws InvalidOperationException if the solver returned no reaction for this
            // support.
            var reaction = reactions.First(item => item.Support == calculationSupport);
            list.Add(new Reaction(support)
            {
                NormalForce = reaction.NormalForce,
                StrongAxisBendingMoment = reaction.StrongAxisBendingMoment,
                StrongAxisForce = reaction.StrongAxisForce,
                WeakAxisBendingMoment = reaction.WeakAxisBendingMoment,
                WeakAxisForce = reaction.WeakAxisForce,
            });
        }
        return list;
    }

    /// <summary>
    /// Converts each solver section one to one and keeps the solver's order along the column.
    /// </summary>
    protected IEnumerable<SectionalForceResult> GetSectionalForceResults(IEnumerable<DaldaVo.Solver.Models.Results.SectionalForce> sectionalForces)
    {
        var list = new List<SectionalForceResult>();
        foreach (var sectionalForce in sectionalForces)
        {
            list.Add(this.GetSectionalForceResult(sectionalForce));
        }
        return list;
    }

    /// <summary>
    /// Same lookup chain as ULS, but it searches SLSLoadCombinationResults and returns an SLS
    /// result built around the library combination.
    /// </summary>
    protected virtual SLSLoadCombinationResult GetSLSLoadCombinationResult(Library.Models.LoadCombinations.SLSLoadCombination loadCombination)
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        if (!this.LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            throw new Exception();
        var posLoadingResult = this.CalculationResult.SLSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);
        var firstOrder = this.GetFEAResult(posLoadingResult.FirstOrderSectionalForces);
        FEAResult? secondOrder = null;
        if (posLoadingResult.SecondOrderSectionalForces is not null)
        {
            secondOrder = this.GetFEAResult(posLoadingResult.SecondOrderSectionalForces);
        }
        return new SLSLoadCombinationResult(loadCombination, firstOrder, secondOrder, true);
    }

    /// <summary>
    /// Same lookup chain as ULS, but it searches FireLoadCombinationResults.
    /// </summary>
    protected virtual FireLoadCombinationResult GetFireLoadCombinationResult(Library.Models.LoadCombinations.LoadCombination loadCombination)
    {
        if (this.CalculationResult is null)
            throw new Exception("Calculation must be done before the results can be converted");
        if (!this.LoadCombinationDictionary.TryGetValue(loadCombination, out var calculationLoadCombination))
            throw new Exception();
        var posLoadingResult = this.CalculationResult.FireLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);
        var firstOrder = this.GetFEAResult(posLoadingResult.FirstOrderSectionalForces);
        FEAResult? secondOrder = null;
        if (posLoadingResult.SecondOrderSectionalForces is not null)
        {
            secondOrder = this.GetFEAResult(posLoadingResult.SecondOrderSectionalForces);
        }
        return new FireLoadCombinationResult(loadCombination, firstOrder, secondOrder, true);
    }

    /// <summary>
    /// The solver load case gets the converted loads and the IncludeSelfWeight flag. It is not
    /// given a name.
    /// </summary>
    protected virtual LoadCase GetLoadCase(Library.Models.LoadCases.LoadCase loadCase)
    {
        var loads = this.GetLoads(loadCase);
        var calculationLoadCase = new LoadCase(loads, loadCase.IncludeSelfWeight);
        return calculationLoadCase;
    }

    /// <summary>
    /// Loads are gathered in a fixed order: point loads, then distributed loads, then normal point
    /// loads. Each source load may expand into several solver loads or into none. The list is
    /// returned wrapped read-only.
    /// </summary>
    protected IEnumerable<Solver.Models.Loads.Load> GetLoads(Library.Models.LoadCases.LoadCase loadCase)
    {
        List<Solver.Models.Loads.Load> loads = new();
        foreach (var pointLoad in loadCase.PointLoads)
        {
            loads.AddRange(this.GetPointLoad(pointLoad));
        }
        foreach (var distributedLoad in loadCase.DistributedLoads)
        {
            loads.AddRange(this.GetDistributedLoad(distributedLoad));
        }
        foreach (var pointLoad in loadCase.NormalPointLoads)
        {
            loads.AddRange(this.GetPointLoad(pointLoad));
        }
        return loads.AsReadOnly();
    }

    /// <summary>
    /// Keeps the order of the library factors. Each entry must name a load case that GetLoadCases
    /// has already stored.
    /// </summary>
    protected virtual IEnumerable<LoadCaseWithFactor> GetLoadCasesWithFactors(IEnumerable<Library.Models.LoadCombinations.LoadCaseAndFactor> loadCasesAndFactors)
    {
        List<LoadCaseWithFactor> loadCasesWithFactors = new();
        foreach (var loadCaseAndFactor in loadCasesAndFactors)
        {
            loadCasesWithFactors.Add(this.GetLoadCaseWithFactor(loadCaseAndFactor));
        }
        return loadCasesWithFactors;
    }

    /// <summary>
    /// GetValueOrDefault gives null when the load case is not in the map, for example before
    /// GetLoadCases has run, and the ?? turns that into an exception.
    /// </summary>
    protected virtual LoadCaseWithFactor GetLoadCaseWithFactor(Library.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor)
    {
        var loadCase = this.LoadCaseDictionary.GetValueOrDefault(loadCaseAndFactor.LoadCase) ?? throw new Exception();
        var calculationLoadCaseWithFactor = new LoadCaseWithFactor(loadCase, loadCaseAndFactor.Factor);
        return calculationLoadCaseWithFactor;
    }

    /// <summary>
    /// Copies the location and all seven force and deflection values field by field, with no change
    /// of sign or unit.
    /// </summary>
    protected virtual SectionalForceResult GetSectionalForceResult(DaldaVo.Solver.Models.Results.SectionalForce sectionalForce)
    {
        var forceResult = new SectionalForceResult(sectionalForce.Location)
        {
            StrongAxisBendingMoment = sectionalForce.StrongAxisBendingMoment,
            StrongAxisDeflection = sectionalForce.StrongAxisDeflection,
            WeakAxisDeflection = sectionalForce.WeakAxisDeflection,
            StrongAxisShearForce = sectionalForce.StrongAxisShearForce,
            NormalForce = sectionalForce.NormalForce,
            WeakAxisBendingMoment = sectionalForce.WeakAxisBendingMoment,
            WeakAxisShearForce = sectionalForce.WeakAxisShearForce
        };
        return forceResult;
    }

    /// <summary>
    /// Maps Top, Middle and Bottom one to one. Any other value throws.
    /// </summary>
    protected Solver.Enums.LoadAttackPoint GetLoadAttackPoint(Library.Models.Enums.LoadAttackPoint loadAttackPoint) =>
        loadAttackPoint switch
        {
            Library.Models.Enums.LoadAttackPoint.Top => Solver.Enums.LoadAttackPoint.Top,
            Library.Models.Enums.LoadAttackPoint.Middle => Solver.Enums.LoadAttackPoint.Middle,
            Library.Models.Enums.LoadAttackPoint.Bottom => Solver.Enums.LoadAttackPoint.Bottom,
            _ => throw new Exception()
        };

    /// <summary>
    /// Load case results carry only first-order forces; no second-order result is read or produced
    /// here. The solver result is found by matching its LoadCase against the stored solver load
    /// case.
    /// </summary>
    protected virtual Library.Models.Results.LoadCaseResult GetLoadCaseResult(
        Library.Models.LoadCases.LoadCase loadcase,
        IEnumerable<Solver.Models.Results.LoadCaseResult> loadCaseResults)
    {
        if (!this.LoadCaseDictionary.TryGetValue(loadcase, out var calculationLoadCase))
            throw new Exception();
        var loadCaseResult = loadCaseResults.First(item => item.LoadCase == calculationLoadCase);
        var firstOrder = this.GetFEAResult(loadCaseResult.FirstOrderSectionalForces);
        return new Library.Models.Results.LoadCaseResult(loadcase, firstOrder, true);
    }

    /// <summary>
    /// Each nonzero component becomes its own solver load at the same location. The weak axis force
    /// acts along local Y and the weak axis moment about local Z; the strong axis force acts along
    /// local Z and the strong axis moment about local Y. For example, weak load 5 with all else 0
    /// gives a single PointLoad on LocalYAxis, and all zeros give an empty list.
    /// </summary>
    private IEnumerable<Solver.Models.Loads.Load> GetPointLoad(Library.Models.Loads.PointLoad pointLoad)
    {
        var loads = new List<Solver.Models.Loads.Load>();
        if (pointLoad.WeakAxisLoad != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.PointLoad(pointLoad.Location, pointLoad.WeakAxisLoad, LoadDirection.LocalYAxis));
        if (pointLoad.WeakAxisMoment != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.PointMoment(pointLoad.Location, pointLoad.WeakAxisMoment, MomentDirection.LocalZAxis));
        if (pointLoad.StrongAxisLoad != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.PointLoad(pointLoad.Location, pointLoad.StrongAxisLoad, LoadDirection.LocalZAxis));
        if (pointLoad.StrongAxisMoment != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.PointMoment(pointLoad.Location, pointLoad.StrongAxisMoment, MomentDirection.LocalYAxis));
        return loads;
    }
    /// <summary>
    /// Only a nonzero NormalLoad produces anything. It becomes an axial load along local X,
    /// followed by whichever nonzero bending moments the load reports for the strong axis (about
    /// local Y) and the weak axis (about local Z). With NormalLoad 0, no moments are added either.
    /// </summary>
    private IEnumerable<Solver.Models.Loads.Load> GetPointLoad(Library.Models.Loads.NormalPointLoad normalPointLoad)
    {
        var loads = new List<Solver.Models.Loads.Load>();
        if (normalPointLoad.NormalLoad != 0)
        {
            loads.Add(new DaldaVo.Solver.Models.Loads.PointLoad(normalPointLoad.Location, normalPointLoad.NormalLoad, LoadDirection.LocalXAxis));
            var strongAxisMoment = normalPointLoad.GetStrongAxisBendingMoment();
            if (strongAxisMoment != 0)
            {
                loads.Add(new PointMoment(normalPointLoad.Location, strongAxisMoment, MomentDirection.LocalYAxis));
            }
            var weakAxisMoment = normalPointLoad.GetWeakAxisBendingMoment();
            if (weakAxisMoment != 0)
            {
                loads.Add(new PointMoment(normalPointLoad.Location, weakAxisMoment, MomentDirection.LocalZAxis));
            }
        }
        return loads;
    }

    /// <summary>
    /// A load with equal start and end locations has zero length and yields no loads at all.
    /// </summary>
    private IEnumerable<Solver.Models.Loads.Load> GetDistributedLoad(Library.Models.Loads.DistributedLoad distributedLoad)
    {
        var loads = new List<Solver.Models.Loads.Load>();
        if (distributedLoad.Location.Start == distributedLoad.Location.End)
            return loads;
        var start = distributedLoad.Location.Start;
        var end = distributedLoad.Location.End;
        var weakStart = distributedLoad.DistributedWeakAxisLoad.Start;
        var weakEnd = distributedLoad.DistributedWeakAxisLoad.End;
        var strongStart = distributedLoad.DistributedStrongAxisLoad.Start;
        var strongEnd = distributedLoad.DistributedStrongAxisLoad.End;
        // A span given from high to low is flipped so that start < end. The end intensities are
        // swapped with it, so each value stays at the same point. For example, location 4→1 with
        // weak load 2→6 becomes 1→4 with weak load 6→2.
        if (distributedLoad.Location.Start > distributedLoad.Location.End)
        {
            start = distributedLoad.Location.End;
            end = distributedLoad.Location.Start;
            weakStart = distributedLoad.DistributedWeakAxisLoad.End;
            weakEnd = distributedLoad.DistributedWeakAxisLoad.Start;
            strongStart = distributedLoad.DistributedStrongAxisLoad.End;
            strongEnd = distributedLoad.DistributedStrongAxisLoad.Start;
        }
        // The normal load is uniform, so the same value is given as both the start and the end
        // intensity along local X.
        if (distributedLoad.DistributedNormalLoad != 0)
        {
            loads.Add(new DaldaVo.Solver.Models.Loads.DistributedLoad(start, end, distributedLoad.DistributedNormalLoad, distributedLoad.DistributedNormalLoad, LoadDirection.LocalXAxis));
            if (distributedLoad.NormalloadStrongAxisEccentricity != 0)
            {
                // The distributed moment is the load per length times the eccentricity. For
                // example, 10 × 0.05 gives 0.5 over the same span.
                var strongAxisDistributedMoment = distributedLoad.DistributedNormalLoad * distributedLoad.NormalloadStrongAxisEccentricity;
                // The moment from the strong axis eccentricity is passed with
                // LoadDirection.LocalYAxis, and the weak axis one below with LocalZAxis; changing
                // either direction changes which axis the solver bends.
                loads.Add(new DistributedBending(start, end, strongAxisDistributedMoment, LoadDirection.LocalYAxis));
            }
            if (distributedLoad.NormalloadWeakAxisEccentricity != 0)
            {
                var weakAxisDistributedMoment = distributedLoad.DistributedNormalLoad * distributedLoad.NormalloadWeakAxisEccentricity;
                loads.Add(new DistributedBending(start, end, weakAxisDistributedMoment, LoadDirection.LocalZAxis));
            }
        }
        // Tests the unswapped fields. Swapping only reorders the two ends, so a load is added
        // whenever either end is nonzero, whichever way the span was given.
        if (distributedLoad.DistributedWeakAxisLoad.Start != 0 || distributedLoad.DistributedWeakAxisLoad.End != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.DistributedLoad(start, end, weakStart, weakEnd, LoadDirection.LocalYAxis));
        if (distributedLoad.DistributedStrongAxisLoad.Start != 0 || distributedLoad.DistributedStrongAxisLoad.End != 0)
            loads.Add(new DaldaVo.Solver.Models.Loads.DistributedLoad(start, end, strongStart, strongEnd, LoadDirection.LocalZAxis));
        return loads;
    }

    /// <summary>
    /// Converts all six restraints through GetSupportCondition, in the order the solver Support
    /// constructor takes them: elongation, weak deflection, strong deflection, torsion, strong
    /// rotation, weak rotation. Swapping two arguments would silently restrain the wrong degree of
    /// freedom.
    /// </summary>
    private Support GetSupport(Library.Models.Supports.Support support)
    {
        var calculationSupport = new Support(support.Location,
            this.GetSupportCondition(support.ElongationSupport),
            this.GetSupportCondition(support.WeakAxisDeflectionSupport),
            this.GetSupportCondition(support.StrongAxisDeflectionSupport),
            this.GetSupportCondition(support.TorsionSupport),
            this.GetSupportCondition(support.StrongAxisRotationSupport),
            this.GetSupportCondition(support.WeakAxisRotationSupport));
        return calculationSupport;
    }
}
