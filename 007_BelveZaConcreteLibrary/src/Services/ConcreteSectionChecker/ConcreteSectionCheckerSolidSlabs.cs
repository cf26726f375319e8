/*
 * Checks solid slab sections against minimum and maximum longitudinal reinforcement, cracking
 * moment, maximum bar spacing and clear bar spacing, and turns the results into failure and pass
 * messages. Create flattens the grouped sections and calls SetMEdValueTypes on their sectional
 * forces before the private constructor runs. The constructor builds one result per section for
 * each of the three check lists, in BeamSections order. Every flag and message is then derived
 * from those lists, so they must be built first.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.Section9_MinimumReinforcement;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_2_SpacingOfBars;

namespace BelveZa.Concrete.Library.Services.ConcreteSectionChecker;

public class ConcreteSectionCheckerSolidSlabs : IConcreteSectionChecker
{
    /// <summary>
    /// The minimum reinforcement check reads each section's MyEdValueType, so SetMEdValueTypes is
    /// called on the flattened sections before the checker is built.
    /// </summary>
    public static ConcreteSectionCheckerSolidSlabs Create(IEnumerable<IEnumerable<BeamSection>> beamSectionsList, DesignCode designCode, double GammaS, double GammaC)
    {
        List<BeamSection> beamSections = beamSectionsList.SelectMany(item => item).ToList();
        beamSections.Select(item => item.SectionalForce).SetMEdValueTypes();
        return new ConcreteSectionCheckerSolidSlabs(beamSections, designCode, GammaS, GammaC);
    }
    /// <summary>
    /// Wraps the single sequence as one group so it goes through the same flattening and
    /// SetMEdValueTypes step.
    /// </summary>
    public static ConcreteSectionCheckerSolidSlabs Create(IEnumerable<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
    {
        return Create(beamSectionsList: new List<List<BeamSection>>() { beamSections.ToList() }, designCode, GammaS, GammaC);
    }
    /// <summary>
    /// Stays empty unless GetErrorMessages returns at least one entry.
    /// </summary>
    public string ErrorMessage { get; } = "";
    public string CriticalErrorMessage { get; } = "";

    private ConcreteSectionCheckerSolidSlabs(List<BeamSection> beamSections, DesignCode designCode, double GammaS, double GammaC)
    {
        BeamSections = beamSections;
        DesignCode = designCode;
        this.GammaS = GammaS;
        this.GammaC = GammaC;

        // These three lists must exist before IsNormalReinforced and the message builders run,
        // because those only search them.
        MinimumLongitudinalReinforcement = GetMinimumLongitudinalReinforcement();
        LongitudinalReinforcementSpacings = GetLongitudinalReinforcementSpacing();
        SpacingOfBarsChecks = GetSpacingOfBarsChecks();

        IsNormalReinforced = GetNormalReinforced();

        // ErrorMessage keeps only the first entry, so the order of checks in GetErrorMessages
        // decides which one wins. For example, a section below minimum reinforcement whose spacing
        // is also too large reports the minimum reinforcement message.
        ErrorMessages = GetErrorMessages();
        //Only first error should stay
        if (ErrorMessages != null && ErrorMessages.Count > 0)
        {
            ErrorMessage = ErrorMessages.First();
        }

        // Runs after the error messages are set, since these interface methods work on the
        // checker's state.
        IsGeometryValid = ((IConcreteSectionChecker)this).GetIsGeometryValid();
        CriticalErrorMessages = ((IConcreteSectionChecker)this).GetAllInvalidErrorMessages();
        //Only first error should stay
        if (CriticalErrorMessages != null && CriticalErrorMessages.Count > 0)
        {
            CriticalErrorMessage = CriticalErrorMessages.First();
        }
        OKMessages = GetOKMessages();

        // Assigned last, after every flag and message list has been filled.
        AllMessages = ((IConcreteSectionChecker)this).GetAllMessages();
    }
    public List<BeamSection> BeamSections { get; }
    public DesignCode DesignCode { get; }
    public double GammaS { get; }
    public double GammaC { get; }
    public List<Section9_2_1_LongitudinalReinforcement> MinimumLongitudinalReinforcement { get; }
    private List<Section9_2_1_LongitudinalReinforcement> GetMinimumLongitudinalReinforcement()
    {
        List<Section9_2_1_LongitudinalReinforcement> output = new();

        foreach (BeamSection item in BeamSections)
        {
            // Applies the beam rule for minimum longitudinal reinforcement, using each section's
            // own MyEdValueType and the shared partial factors.
            output.Add(DesignCode.GetMinimumLongitudinalReinforcement_Beams(item, item.SectionalForce.MyEdValueType, GammaS, GammaC));
        }
        return output;
    }
    public List<Section9_3_1_1_3_ReinforcementSpacing> LongitudinalReinforcementSpacings { get; }
    private List<Section9_3_1_1_3_ReinforcementSpacing> GetLongitudinalReinforcementSpacing()
    {
        List<Section9_3_1_1_3_ReinforcementSpacing> output = new();

        foreach (BeamSection item in BeamSections)
        {
            output.Add(new Section9_3_1_1_3_ReinforcementSpacing(item));
        }
        return output;
    }

    public List<Section8_2> SpacingOfBarsChecks { get; }
    private List<Section8_2> GetSpacingOfBarsChecks()
    {
        List<Section8_2> output = new();

        foreach (BeamSection item in BeamSections)
        {
            // Passes the slab section type so the clear spacing rule is evaluated for a slab.
            output.Add(DesignCode.GetSection8_2(item.ConcreteSection, ConcreteSectionType.Slab));
        }
        return output;
    }

    public bool IsNormalReinforced { get; }
    private bool GetNormalReinforced()
    {
        // Returns false as soon as any section is not normal reinforced. An empty list gives true.
        Section9_2_1_LongitudinalReinforcement? notReinforcedBeam = MinimumLongitudinalReinforcement.Find(item => !item.IsNormalReinforced);
        if (notReinforcedBeam != null)
        {
            return false;
        }
        return true;
    }

    public List<string> ErrorMessages { get; }
    private List<string> GetErrorMessages()
    {
        List<string> output = new();
        // Find returns the first failing section, so each criterion adds at most one message and
        // shows only that section's values. Area is multiplied by 1E6 for the mm² label, so
        // 0.000503 prints as 503.
        Section9_2_1_LongitudinalReinforcement? notReinforcedBeam = MinimumLongitudinalReinforcement.Find(item => item.IsBelowMinimumReinforcement);
        if (notReinforcedBeam != null)
        {
            output.Add($"Not OK - Concrete section is not minimum reinforced - A_{{sl}} = {(notReinforcedBeam.Asl * 1E6).ToString("N0")}mm² < A_{{sl,min}} = {(notReinforcedBeam.As_Min * 1E6).ToString("N0")}mm²");
        }

        Section9_2_1_LongitudinalReinforcement? notCracks = MinimumLongitudinalReinforcement.Find(item => item.IsMRdBelowCrackingMoment);
        if (notCracks != null)
        {
            // Moments are divided by 1000 for the kNm label, so 125000 prints as 125.
            output.Add($"Not OK - Concrete section bending capacity is below cracking moment - M_{{Rk}} = {(notCracks.MRk / 1000).ToString("N0")}kNm < M_{{cr,characteristic}} = {(notCracks.McrCharacteristic / 1000).ToString("N0")}kNm");
        }

        Section9_2_1_LongitudinalReinforcement? overReinforcedBeam = MinimumLongitudinalReinforcement.Find(item => item.IsAboveMaximumReinforcement);
        if (overReinforcedBeam != null)
        {
            output.Add($"Not OK - Concrete section is over reinforced - A_{{sl}} = {(overReinforcedBeam.Asl * 1E6).ToString("N0")}mm² > A_{{sl,max}} = {(overReinforcedBeam.As_Max * 1E6).ToString("N0")}mm²");
        }

        Section9_3_1_1_3_ReinforcementSpacing? overSpaced = LongitudinalReinforcementSpacings.Find(item => item.IsSpacingAboveMaximum);
        if (overSpaced != null)
        {
            // Spacing is multiplied by 1000 for the mm label, so 0.25 prints as 250.
            output.Add($"Not OK - Longitudinal reinforcement spacing is too large - S = {(overSpaced.Spacing * 1000).ToString("N0")}mm > S_{{max}} = {(overSpaced.SpacingMax * 1000).ToString("N0")}mm");
        }

        // One generic message covers a failure in either direction, and it shows no values.
        Section8_2? spacingOfBars = SpacingOfBarsChecks.Find(item => item.IsBelowHorizontalSpacing || item.IsBelowVerticalSpacing);
        if (spacingOfBars != null)
        {
            output.Add($"Not OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");
        }
        return output;
    }

    public bool IsGeometryValid { get; }
    public List<string> CriticalErrorMessages { get; }
    public List<string> OKMessages { get; }
    private List<string> GetOKMessages()
    {
        List<string> output = new();
        // TrueForAll is true on an empty list, so with no sections this message and the next three
        // OK messages all appear.
        bool isReinforced = MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsBelowMinimumReinforcement);
        if (isReinforced)
        {
            output.Add("OK - Concrete section is minimum longitudinal reinforced - A_{s,min} < A_{sl}");
        }
        // The OK message appears only when every section exceeds the cracking moment. The values
        // shown belong to the first section.
        Section9_2_1_LongitudinalReinforcement? failed = MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsMRdBelowCrackingMoment) ? MinimumLongitudinalReinforcement.FirstOrDefault() : null;
        if (failed != null)
        {
            output.Add($"OK - Concrete section bending capacity exceed cracking moment - M_{{Rk}} = {(failed.MRk / 1000).ToString("N0")}kNm > M_{{cr,characteristic}} = {(failed.McrCharacteristic / 1000).ToString("N0")}kNm");
        }

        // Holds when no section exceeds its maximum reinforcement area.
        bool isNotOverReinforced = MinimumLongitudinalReinforcement.TrueForAll(item => !item.IsAboveMaximumReinforcement);
        if (isNotOverReinforced)
        {
            output.Add($"OK - Concrete section longitudinal reinforcement is below maximum - A_{{sl}} < A_{{sl,max}}");
        }
        // Holds when no section's spacing is above the maximum, and only then is the OK message
        // added.
        bool areRebarsTooFarApart = LongitudinalReinforcementSpacings.TrueForAll(item => !item.IsSpacingAboveMaximum);
        if (areRebarsTooFarApart)
        {
            output.Add($"OK - Longitudinal reinforcement spacing is below maximum - S < S_{{max}}");
        }
        bool isSpacingAdequate = SpacingOfBarsChecks.TrueForAll(item => !item.IsBelowHorizontalSpacing && !item.IsBelowVerticalSpacing);
        // Unlike the other OK checks, this one also needs at least one result, so an empty list
        // adds no clear spacing message.
        if (SpacingOfBarsChecks != null && SpacingOfBarsChecks.Count > 0 && isSpacingAdequate)
        {
            output.Add($"OK - Vertical or horizontal spacing of rebars acc. EN1992-1-1 8.2(2)");
        }
        return output;
    }

    /// <summary>
    /// Set once at the end of construction and never recomputed afterwards.
    /// </summary>
    public string AllMessages { get; }    
}
