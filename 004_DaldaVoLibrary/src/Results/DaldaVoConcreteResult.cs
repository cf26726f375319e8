/*
 * Gathers the results for a concrete member: the combined-load result, read-only ULS, SLS and fire
 * combination lists, and a section checker. It condenses them into a list of summaries once, at
 * construction. Design equations, creep coefficient, shrinkage strain and the reduced fire section
 * are not stored; each call forwards to the load-combination designer collection. The summaries
 * read AllLoadsResult and the SLS list, so both must be assigned before GetResultSummeries runs.
 */
using DaldaVo.Library.Results.LoadCombinationResults.Concrete;
using DaldaVo.Library.Results.Summeries;
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace DaldaVo.Library.Results
{
  public class DaldaVoConcreteResult : DaldaVoResult
  {
    /// <summary>
    /// Queried on demand by the design-equation, creep, shrinkage and reduced fire section getters.
    /// </summary>
    private readonly BelveZaerWithLoadCombinationsCollection _polyDesinger;
    private readonly IConcreteSectionChecker _sectionChecker;

    internal DaldaVoConcreteResult(double selfWeight, 
                              AllLoadsConcreteResult allLoadsResult,
                              IEnumerable<LoadCaseResult> loadCaseResults,
                              IEnumerable<ULSConcreteLoadCombinationResult> uLSLoadCombinationResults,
                              IEnumerable<SLSConcreteLoadCombinationResult> sLSLoadCombinationResults,
                              IEnumerable<FireConcreteLoadCombinationResult> fireLoadCombinationResults,
                              BelveZaerWithLoadCombinationsCollection polyDesinger,
                              IConcreteSectionChecker sectionChecker)
      : base(selfWeight, allLoadsResult, loadCaseResults,
            uLSLoadCombinationResults, sLSLoadCombinationResults, fireLoadCombinationResults)
    {
      _polyDesinger = polyDesinger;
      AllLoadsResult = allLoadsResult;
      // Each list is materialized into a read-only wrapper, so later enumeration does not re-run
      // the caller's query.
      ULSLoadCombinationResults = uLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(uLSLoadCombinationResults));
      SLSLoadCombinationResults = sLSLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(sLSLoadCombinationResults));
      FireLoadCombinationResults = fireLoadCombinationResults.ToList().AsReadOnly() ?? throw new ArgumentNullException(nameof(fireLoadCombinationResults));
      _sectionChecker = sectionChecker ?? throw new ArgumentNullException(nameof(sectionChecker));

      // Runs last because the summaries read AllLoadsResult and SLSLoadCombinationResults, which
      // are set above.
      ResultSummeries = GetResultSummeries();
    }

    public AllLoadsConcreteResult AllLoadsResult { get; }
    public IReadOnlyList<ULSConcreteLoadCombinationResult> ULSLoadCombinationResults { get; }
    public IReadOnlyList<SLSConcreteLoadCombinationResult> SLSLoadCombinationResults { get; }
    public IReadOnlyList<FireConcreteLoadCombinationResult> FireLoadCombinationResults { get; }

    public IEnumerable<(IConcreteCalculation concreteCalculation, LoadCombination loadCombination)> GetULSDesignEquations() =>
      _polyDesinger.GetULSDesignEquations();

    public IEnumerable<(IConcreteCalculation concreteCalculation, LoadCombination loadCombination)> GetSLSDesignEquations() =>
      _polyDesinger.GetSLSDesignEquations();

    public IEnumerable<(IConcreteCalculation concreteCalculation, LoadCombination loadCombination)> GetFireDesignEquations() =>
      _polyDesinger.GetFireDesignEquations();

    /// <summary>
    /// Takes the creep coefficient from the first tuple returned for a null argument. If that
    /// sequence is empty, FirstOrDefault yields a default tuple, and its field's default value is
    /// returned.
    /// </summary>
    public AnnexB GetFinalCreepCoefficient()
    {
      return _polyDesinger.GetFinalCreepCoefficient(null).FirstOrDefault().creepCoefficient;
    }
    /// <summary>
    /// Same first-tuple lookup as for creep, here for shrinkage strain.
    /// </summary>
    public Section3_1_4_ShrinkageStrain GetShrinkageStrain()
    {
      return _polyDesinger.GetShrinkageStrain(null).FirstOrDefault().shrinkageStrain;
    }
    /// <summary>
    /// Same first-tuple lookup, here for the reduced concrete section used in fire design.
    /// </summary>
    public ReducedConcreteSectionHelpers GetReducedConcreteSectionHelpers()
    {
      return _polyDesinger.GetFireReducedConcreteSection(null).FirstOrDefault().reducedConcreteSection;
    }

    public (List<string> oKMessages, List<string> errorMessages) GetSectionChecks() => (_sectionChecker.OKMessages, _sectionChecker.ErrorMessages);
    public IConcreteSectionChecker GetConcreteSectionChecker() => _sectionChecker;

    /// <summary>
    /// Builds the summaries in a fixed order: ULS first, then the deflection, crack width and
    /// relative stress summaries, then fire. ULS and fire are left out when their utilizations are
    /// null. Each SLS list keeps at most one summary per distinct limit value.
    /// </summary>
    private List<IResultSummery> GetResultSummeries()
    {
      var resultSummeries = new List<IResultSummery>();

      ULSSummery uLSSummery = null;
      FireSummery fireSummery = null;

      var sLSDeflectionSummeries = new List<SLSDeflectionSummery>();
      var sLSCrackWidthSummeries = new List<SLSCrackWidthSummery>();
      var sLSRelativeStressSummeries = new List<SLSRelativeStressSummery>();

      // A null ULS utilization means no ULS summary is added.
      var uLSUtilization = GetULSUtilization();
      if (uLSUtilization.HasValue)
      {
        uLSSummery = new ULSSummery(uLSUtilization.Value);
      }

      // The combined-load deflection enters with a null limit, so the limit matching below never
      // selects it and it is never replaced.
      if (AllLoadsResult.MaximumRelativeDeflection != null)
      {
        sLSDeflectionSummeries.Add(new SLSDeflectionSummery(AllLoadsResult.MaximumRelativeDeflection.Value, null));
      }

      // Each SLS combination is checked against up to three limits independently: deflection,
      // crack width and relative stress.
      foreach (var slsLoadCombinationResult in SLSLoadCombinationResults)
      {
        if (slsLoadCombinationResult.RelativeDeflectionLimit != null)
        {
          // Looks for a summary with the same limit by exact equality; if one exists, it is
          // replaced only when this combination's value is lower. For example, if a deflection of
          // 0.004 is stored for a limit, a later 0.003 at that limit replaces it, while 0.005
          // leaves it in place.
          var summeryToCompare = sLSDeflectionSummeries
            .FirstOrDefault(item => item.RelativeDeflectionLimit == slsLoadCombinationResult.RelativeDeflectionLimit.Value);

          if (summeryToCompare != null)
          {
            if (slsLoadCombinationResult.MaximumRelativeDeflection < summeryToCompare.RelativeDeflection)
            {
              // Remove the current one and add this one
              sLSDeflectionSummeries.Remove(summeryToCompare);
              // Clearing the match lets the add step below insert the replacement; when nothing
              // matched at all, a new summary is added for this limit.
              summeryToCompare = null;
            }
          }

          if (summeryToCompare == null)
          {
            sLSDeflectionSummeries.Add(new SLSDeflectionSummery(slsLoadCombinationResult.MaximumRelativeDeflection, slsLoadCombinationResult.RelativeDeflectionLimit.Value));
          }
        }

        // Crack width follows the same per-limit matching and replacement as deflection.
        if (slsLoadCombinationResult.CrackWidthLimit != null)
        {
          var summeryToCompare = sLSCrackWidthSummeries
            .FirstOrDefault(item => (item.CrackWidthLimit == slsLoadCombinationResult.CrackWidthLimit.Value));

          if (summeryToCompare != null)
          {
            if (slsLoadCombinationResult.CrackWidth < summeryToCompare.CrackWidth)
            {
              // Remove the current one and add this one
              sLSCrackWidthSummeries.Remove(summeryToCompare);
              summeryToCompare = null;
            }
          }

          if (summeryToCompare == null)
          {
            sLSCrackWidthSummeries.Add(new SLSCrackWidthSummery(slsLoadCombinationResult.CrackWidth, slsLoadCombinationResult.CrackWidthLimit.Value));
          }
        }

        // Relative stress uses the same per-limit matching and replacement.
        if (slsLoadCombinationResult.RelativeStressLimit != null)
        {
          var summeryToCompare = sLSRelativeStressSummeries
                    .FirstOrDefault(item => (item.RelativeStressLimit == slsLoadCombinationResult.RelativeStressLimit.Value));

          if (summeryToCompare != null)
          {
            if (slsLoadCombinationResult.RelativeStress < summeryToCompare.RelativeStress)
            {
              // Remove the current one and add this one
              sLSRelativeStressSummeries.Remove(summeryToCompare);
              summeryToCompare = null;
            }
          }

          if (summeryToCompare == null)
          {
            sLSRelativeStressSummeries.Add(new SLSRelativeStressSummery(slsLoadCombinationResult.RelativeStress, slsLoadCombinationResult.RelativeStressLimit.Value));
          }
        }
      }

      // A null fire utilization leaves fireSummery null, so no fire entry is added at the end.
      var fireDesignValue = GetFireUtilization();
      if (fireDesignValue != null)
      {
        fireSummery = new FireSummery(fireDesignValue.Value);
      }

      if (uLSSummery != null)
      {
        resultSummeries.Add(uLSSummery);
      }

      resultSummeries.AddRange(sLSDeflectionSummeries);
      resultSummeries.AddRange(sLSCrackWidthSummeries);
      resultSummeries.AddRange(sLSRelativeStressSummeries);
      if (fireSummery != null)
      {
        resultSummeries.Add(fireSummery);
      }

      return resultSummeries;
    }
  }
}
