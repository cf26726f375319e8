/*
 * Flattens an analysis result into the output data model. The static entry point creates one
 * adapter around the result. BuildDataModel fills a single DaldaVoDataModelResult through a series
 * of Set methods, each writing its own properties. Load-case and load-combination results become
 * lists of per-location sectional forces and support reactions. Serviceability utilizations are
 * the largest ratio found among matching summaries and stay unset when none exist. Section-check
 * messages are filled in only for concrete results.
 */
using DaldaVo.DataModels.Results;
using DaldaVo.DataModels.Results.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Results.Summeries;
using LoadCaseResult = DaldaVo.DataModels.Results.Models.LoadCaseResult;
using LoadCombinationResult = DaldaVo.DataModels.Results.Models.LoadCombinationResult;
using SectionalForceResult = DaldaVo.DataModels.Results.Models.SectionalForceResult;

namespace DaldaVo.Library.Adapters;

public class ResultsToDataModelResultAdapter
{
    /// <summary>
    /// Each call gets its own adapter, so output objects are never shared between calls. A null
    /// result throws ArgumentNullException from the constructor.
    /// </summary>
    public static DaldaVoDataModelResult GetDataModelResult(
        DaldaVoResult result)
    {

        var adapter = new ResultsToDataModelResultAdapter(result);
        var dataModel = adapter.BuildDataModel();
        return dataModel;
    }

    /// <summary>
    /// Output object created together with the adapter and filled in place by BuildDataModel and
    /// the Set methods.
    /// </summary>
    private DaldaVoDataModelResult DataModelResult { get; } = new DaldaVoDataModelResult();

    private ResultsToDataModelResultAdapter(
        DaldaVoResult result)
    {
        Result = result ?? throw new ArgumentNullException(nameof(result));
    }

    private DaldaVoResult Result { get; }

    private DaldaVoDataModelResult BuildDataModel()
    {
        // The three overall utilizations come directly from the result's own methods; the rest is
        // assembled below.
        DataModelResult.ULSUtilization = Result.GetULSUtilization();
        DataModelResult.FireUtilization = Result.GetFireUtilization();
        DataModelResult.ALSUtilization = Result.GetALSUtilization();

        // None of these methods reads a property another one writes, so their order does not
        // change the output.
        SetLoadCombinationResults();
        SetLoadCaseResults();
        SetDeflectionUtilization();
        SetCrackWidthUtilization();
        SetStressInRebarsUtilization();
        SetSectionChecks();

        return DataModelResult;
    }

    private void SetLoadCaseResults()
    {
        var loadCaseResults = new List<LoadCaseResult>();
        foreach (var item in Result.LoadCaseResults)
            loadCaseResults.Add(GetLoadCaseDataModel(item));

        DataModelResult.LoadCaseResults = loadCaseResults;
    }


    /// <summary>
    /// Lists ULS, then SLS, then Fire combinations, each tagged with that type string. The "All
    /// Loads" entry is added only when all three collections are empty. For example, 2 ULS, 0 SLS
    /// and 1 Fire results give 3 entries and no "All Loads" entry.
    /// </summary>
    private void SetLoadCombinationResults()
    {
        var loadCombinationResultss = new List<LoadCombinationResult>();

        foreach (var item in Result.ULSLoadCombinationResults)
            loadCombinationResultss.Add(GetLoadCombinationResults(item, "ULS"));

        foreach (var item in Result.SLSLoadCombinationResults)
            loadCombinationResultss.Add(GetLoadCombinationResults(item, "SLS"));

        foreach (var item in Result.FireLoadCombinationResults)
            loadCombinationResultss.Add(GetLoadCombinationResults(item, "Fire"));

        if (!loadCombinationResultss.Any())
        {
            loadCombinationResultss.Add(GetAllLoadsResults(Result.AllLoadsResult));
        }

        DataModelResult.LoadCombinationResults = loadCombinationResultss;
    }

    /// <summary>
    /// FirstOrderResult is dereferenced directly, while a missing SecondOrderResult yields null
    /// second-order lists rather than empty ones.
    /// </summary>
    private LoadCombinationResult GetLoadCombinationResults(
        Library.Models.Results.LoadCombinationResults.LoadCombinationResult loadResult,
        string type)
    {
        var loadCombinationResult = new LoadCombinationResult()
        {
            Name = loadResult.LoadCombination.Name,
            Type = type,

            FirstOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.FirstOrderResult.SectionalForces),
            FirstOrderReactions = GetReactionDataModels(
                loadResult.FirstOrderResult.Reactions),
            SecondOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.SecondOrderResult?.SectionalForces),
            SecondOrderReactions = GetReactionDataModels(
                loadResult.SecondOrderResult?.Reactions),
        };

        return loadCombinationResult;
    }

    /// <summary>
    /// Same shape as a combination entry, but with a fixed name and a null Type that sets it apart
    /// from the ULS/SLS/Fire entries.
    /// </summary>
    private LoadCombinationResult GetAllLoadsResults(
        AllLoadsResult loadResult)
    {
        var loadCombinationResult = new LoadCombinationResult()
        {
            Name = "All Loads",
            Type = null,
            FirstOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.FirstOrderResult.SectionalForces),
            FirstOrderReactions = GetReactionDataModels(
                loadResult.FirstOrderResult.Reactions),
            SecondOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.SecondOrderResult?.SectionalForces),
            SecondOrderReactions = GetReactionDataModels(
                loadResult.SecondOrderResult?.Reactions),
        };

        return loadCombinationResult;
    }


    /// <summary>
    /// A null input returns null, which keeps a missing second-order result distinct from an empty
    /// one. Each deflection stored is the total of the analysed deflection and the shrinkage part:
    /// 12.0 plus 3.0 is stored as 15.0. Forces and moments are copied unchanged.
    /// </summary>
    private IEnumerable<SectionalForceResult>? GetSectionalForceDataModelResults(
        IEnumerable<Library.Models.Results.SectionalForceResult>? sectionalForceResults)
    {
        if (sectionalForceResults is null) return null;
        var sectionalForceDataModels = new List<SectionalForceResult>();
        foreach (var item in sectionalForceResults)
        {
            sectionalForceDataModels.Add(
                new SectionalForceResult()
                {
                    Location = item.Location,
                    NormalForce = item.NormalForce,
                    StrongAxisBendingMoment = item.StrongAxisBendingMoment,
                    StrongAxisDeflection = item.StrongAxisDeflection
                        + item.StrongAxisDeflectionFromShrinkage,
                    StrongAxisDesignShearForce = item.StrongAxisDesignShearForce,
                    StrongAxisShearForce = item.StrongAxisShearForce,
                    WeakAxisBendingMoment = item.WeakAxisBendingMoment,
                    WeakAxisDeflection = item.WeakAxisDeflection
                        + item.WeakAxisDeflectionFromShrinkage,
                    WeakAxisDesignShearForce = item.WeakAxisDesignShearForce,
                    WeakAxisShearForce = item.WeakAxisShearForce,
                }
                );
        }

        return sectionalForceDataModels;
    }

    /// <summary>
    /// Null in gives null out. Each reaction's location is taken from its support, and the forces
    /// and moments are copied unchanged.
    /// </summary>
    private IEnumerable<ReactionResult>? GetReactionDataModels(
        IEnumerable<Library.Models.Results.Reaction>? reactions)
    {
        if (reactions is null) return null;

        var reactionResults = new List<ReactionResult>();

        foreach (var reaction in reactions)
        {
            reactionResults.Add(
                new ReactionResult()
                {
                    Location = reaction.Support.Location,
                    NormalForce = reaction.NormalForce,
                    StrongAxisBendingMoment = reaction.StrongAxisBendingMoment,
                    StrongAxisForce = reaction.StrongAxisForce,
                    WeakAxisBendingMoment = reaction.WeakAxisBendingMoment,
                    WeakAxisForce = reaction.WeakAxisForce,
                }

                );
        }

        return reactionResults;
    }

    /// <summary>
    /// Same shape as a combination entry, named after the load case and without a Type.
    /// </summary>
    private LoadCaseResult GetLoadCaseDataModel(Library.Models.Results.LoadCaseResult loadResult)
    {
        var loadCombinationResult = new LoadCaseResult()
        {
            Name = loadResult.LoadCase.Name,

            FirstOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.FirstOrderResult.SectionalForces),
            FirstOrderReactions = GetReactionDataModels(
                loadResult.FirstOrderResult.Reactions),

            SecondOrderSectionalForces = GetSectionalForceDataModelResults(
                loadResult.SecondOrderResult?.SectionalForces),
            SecondOrderReactions = GetReactionDataModels(
                loadResult.SecondOrderResult?.Reactions),
        };

        return loadCombinationResult;
    }

    private void SetDeflectionUtilization()
    {
        // The sentinel -1 marks that no ratio has been seen yet. If no summary qualifies, or every
        // ratio is negative, DeflectionUtilization keeps its default.
        var unity = -1.0;
        // Only summaries that carry a relative deflection limit take part. The largest ratio wins:
        // ratios of 0.8 and 1.1 store 1.1.
        foreach (var summery in Result.ResultSummaries.OfType<SLSDeflectionSummery>().Where(item => item.RelativeDeflectionLimit is not null))
        {
            if (summery.RelativeDeflectionLimit is null) throw new Exception();
            unity = Math.Max(
                unity,
                summery.RelativeDeflectionLimit.Value / summery.RelativeDeflection);
        }
        if (unity >= 0) DataModelResult.DeflectionUtilization = unity;
    }

    private void SetCrackWidthUtilization()
    {
        var unity = -1.0;
        // Largest crack width divided by its limit. For example, 0.25 against a limit of 0.3 gives
        // about 0.83. With no crack-width summaries the property is left unset.
        foreach (var summery in Result.ResultSummaries.OfType<SLSCrackWidthSummery>())
        {
            unity = Math.Max(
                unity,
                summery.CrackWidth / summery.CrackWidthLimit);
        }
        if (unity >= 0) DataModelResult.CrackWidthUtilization = unity;
    }

    private void SetStressInRebarsUtilization()
    {
        var unity = -1.0;
        // Largest relative rebar stress divided by its limit; with no such summaries the property
        // is left unset.
        foreach (var summery in Result.ResultSummaries.OfType<SLSRelativeStressSummery>())
        {
            unity = Math.Max(
                unity,
                summery.RelativeStress / summery.RelativeStressLimit);
        }
        if (unity >= 0) DataModelResult.StressInRebarsUtilization = unity;
    }

    private void SetSectionChecks()
    {
        // Results that are not concrete results leave ConcreteSectionErrorMessages and
        // SectionChecksIsOk untouched.
        if (Result is not DaldaVoConcreteResult concreteResult) return;

        var concreteCheckMessages =
            concreteResult.GetSectionChecks();

        var sectionsErrors = concreteCheckMessages.ErrorMessages;
        // The critical errors are appended to the ErrorMessages list object itself, so
        // that list ends up holding both kinds.
        sectionsErrors.AddRange(concreteCheckMessages.CriticalErrorMessages);

        DataModelResult.ConcreteSectionErrorMessages = sectionsErrors;

        // The checks pass only when there are neither ordinary nor critical error messages.
        if (sectionsErrors.Any()) DataModelResult.SectionChecksIsOk = false;
        else DataModelResult.SectionChecksIsOk = true;
    }
}
