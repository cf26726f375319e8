/*
 * Finds how far the tension reinforcement must be anchored beyond one end of a beam. The
 * constructor runs the whole calculation. SetCalculationalLimits fixes the beam extent and a basic
 * anchorage length from the governing bar at the chosen end. GetRelevantBeamSections keeps the
 * sections near that end. SetAnchorageLength then raises EndAnchorageLength in steps of 0.005
 * until the force the bars can anchor reaches the tensile force at the critical section.
 * AnchoredForces holds the anchored-force curve, GetAnchorageForceAtX interpolates it and GetGraph
 * maps it to beam positions.
 */
using MathNet.Numerics;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using static BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion.Section6_3_2;
using BelveZa.Concrete.Library.EN1992_1_1.Section8_4_Anchorage;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;

public class Section9_2_1_4_TensionReinforcmentAnchorage
{
    bool _validCalucation = false;
    /// <summary>
    /// tranversePressure is only passed on to AnchoragedForceCalculator. Any object that finishes
    /// construction has ValidCalculation set to true, because every path through SetAnchorageLength
    /// that does not throw reaches that assignment.
    /// </summary>
    public Section9_2_1_4_TensionReinforcmentAnchorage(List<BeamSection> beamSections, IConcreteDesignFactors designFactors, AnchorageEnd anchorageEnd, double tranversePressure = 0.0)
    {
        BeamSections = beamSections;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;


        TranseversePressure = tranversePressure;
        AnchorageEnd = anchorageEnd;

        SetAnchorageLength();
    }

    /// <summary>
    /// List of all beamsections relevant for the anchorage check
    /// </summary>
    public List<BeamSection> BeamSections { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double TranseversePressure { get; }
    private AnchorageEnd AnchorageEnd { get; }

    /// <summary>
    /// Set by SetCalculationalLimits from the smallest and largest SectionalForce.X. BeamLength is
    /// the distance between them.
    /// </summary>
    public double StartPoint { get; private set; }
    public double EndPoint { get; private set; }
    public double BeamLength { get; private set; }

    /// <summary>
    /// The anchorage length along the anchorage end is measured from 1.5*MaksimalAnchorageLength to anchorageEnd
    /// </summary>
    public double MaximumAnchorageLength { get; private set; }
    /// <summary>
    /// The section with the largest ratio of tensile force to (distance from the anchored end +
    /// EndAnchorageLength) on the last pass of the loop.
    /// </summary>
    public BeamSection CriticalBeamSection { get; private set; }
    /// <summary>
    /// The max length of the beam with of either be 1.5*MaksimalAnchorageLength or BeamLength*0.45 based on the most suitable option.
    /// </summary>
    public double EndAnchorageLength { get; private set; }
    /// <summary>
    /// Tensile force at each relevant section from the last call of GetCriticalBeamSection, keyed
    /// by beam position X.
    /// </summary>
    public List<(double X, double TensileForce)> TensileForces { get; private set; }
    /// <summary>
    /// (X, AnchoragedForce);
    /// </summary>
    public List<(double X, double Force)> AnchoredForces { get; private set; }
    /// <summary>
    /// Only updated when a section beats the running maximum. A pass where no section gives a
    /// positive ratio keeps the earlier value, which starts as (0, 0).
    /// </summary>
    public (double X, double TensileForce) CriticalTensileForcePoint { get; private set; }
    public List<AnchorageLongitudinalReinforcement> AnchorageLongitudinalReinforcements { get; private set; }
    /// <summary>
    /// The setter writes only when the value differs, which ends in the same state as a plain
    /// assignment.
    /// </summary>
    public bool ValidCalculation { get => _validCalucation; set { if (value == ValidCalculation) return; _validCalucation = value; } }

    /// <summary>
    /// Basic required anchorage length lbrqd of the governing bar. The search window at the
    /// anchored end is min(1.5 × this, 0.45 × BeamLength); for example, lbrqd 0.8 and length 6 give
    /// min(1.2, 2.7) = 1.2.
    /// </summary>
    private double MaksimalAnchorageLength { get; set; }
    private List<LongitudinalReinforcement> TensionsLongitudinalReinforcement { get; set; }
    private IConcreteSection ConcreteSection { get; set; }

    /// <summary>
    /// Maps the local curve to beam coordinates, adding X to StartPoint at the start and
    /// subtracting it from EndPoint at the end, so both run into the beam. Points beyond the window
    /// are dropped.
    /// </summary>
    public List<(double X, double Force)> GetGraph()
    {
        List<(double X, double Force)> list = [];


        switch (AnchorageEnd)
        {
            case AnchorageEnd.Start:

                foreach ((double X, double Force) in AnchoredForces)
                {
                    if (X > Math.Min(1.5 * MaksimalAnchorageLength, (BeamLength * 0.45)))
                        continue;

                    list.Add((StartPoint + X, Force));
                }


                break;
            case AnchorageEnd.End:
                foreach ((double X, double Force) in AnchoredForces)
                {
                    if (X > Math.Min(1.5 * MaksimalAnchorageLength, (BeamLength * 0.45)))
                        continue;

                    list.Add((EndPoint - X, Force));
                }
                break;
        }
        // With fewer than two points, a point at the window limit is added, using the local
        // distance and the interpolated force.
        if (list.Count < 2)
            list.Add((Math.Min(1.5 * MaksimalAnchorageLength, (BeamLength * 0.45)), GetAnchorageForceAtX(Math.Min(1.5 * MaksimalAnchorageLength, (BeamLength * 0.45)))));

        return list;
    }

    /// <summary>
    /// Must run first, since the window, relevant sections and loop use StartPoint, EndPoint,
    /// BeamLength and MaksimalAnchorageLength. Sorting by X makes the input order of BeamSections
    /// irrelevant.
    /// </summary>
    public void SetCalculationalLimits()
    {
        var beamSections = BeamSections.OrderBy(item => item.SectionalForce.X).ToList();
        var beamChordinates = beamSections.Select(item => item.SectionalForce.X).ToList();

        StartPoint = beamChordinates.First();
        EndPoint = beamChordinates.Last();
        BeamLength = Math.Abs(EndPoint - StartPoint);

        LongitudinalReinforcement LR = null;

        // The governing bar has the largest nominal diameter at the anchored end. Among bars of
        // that diameter, the one with the highest fyk is taken; both values enter lbrqd.
        double maxØ = 0;
        switch (AnchorageEnd)
        {
            case AnchorageEnd.Start:
                maxØ = beamSections.First().ConcreteSection.LongitudinalReinforcements.Max(item => item.Rebar.NominelDiameter);
                LR = beamSections.First().ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar.NominelDiameter == maxØ).OrderByDescending(item => item.Material.fyk).First();
                break;
            case AnchorageEnd.End:
                maxØ = beamSections.Last().ConcreteSection.LongitudinalReinforcements.Max(item => item.Rebar.NominelDiameter);
                LR = beamSections.Last().ConcreteSection.LongitudinalReinforcements.Where(item => item.Rebar.NominelDiameter == maxØ).OrderByDescending(item => item.Material.fyk).First();
                break;
        }

        double fyd = LR.Material.fyk / GammaS;
        // Bond strength uses the concrete grade of the first sorted section, whichever end is
        // anchored.
        var eq_8_2 = new Eq8_2_fbd(maxØ, beamSections[0].ConcreteSection.Material.fck, GammaC, DesignFactors.AlphaCT);
        var eq_8_3 = new Eq8_3_lbrqd(maxØ, fyd, eq_8_2.fbd);

        MaksimalAnchorageLength = eq_8_3.lbrqd;
    }

    /// <summary>
    /// Keeps the sections within the window from the anchored end, boundary included. For example,
    /// start 0 and window 1.2 keep X ≤ 1.2.
    /// </summary>
    private List<BeamSection> GetRelevantBeamSections()
    {
        List<BeamSection> list = [];


        foreach (var item in BeamSections)
        {
            if (AnchorageEnd == AnchorageEnd.Start && item.SectionalForce.X <= StartPoint + Math.Min(1.5 * MaksimalAnchorageLength, BeamLength * 0.45))
                list.Add(item);
            else if (AnchorageEnd == AnchorageEnd.End && item.SectionalForce.X >= EndPoint - Math.Min(1.5 * MaksimalAnchorageLength, BeamLength * 0.45))
                list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Picks the highest ratio from TensileForceValue.GetShearInReínforcement. For example, 200 at
    /// 0.3 from the end with EndAnchorageLength 0.1 gives 500, which beats 240 at 0.5 (400). Falls
    /// back to the first section when no ratio exceeds 0.
    /// </summary>
    private BeamSection GetCriticalBeamSection(List<BeamSection> relevantBeamSectsions)
    {
        double val = 0;
        BeamSection beamSection = relevantBeamSectsions.First();
        List<(double X, double TensileForce)> TensileForces = [];

        double referencePoint = 0;
        switch (AnchorageEnd)
        {
            case AnchorageEnd.Start:
                referencePoint = StartPoint;
                break;
            case AnchorageEnd.End:
                referencePoint = EndPoint;
                break;
        }

        foreach (BeamSection item in relevantBeamSectsions)
        {
            var tensileForceValue = item.CalculateTensileForce(DesignFactors);
            TensileForces.Add((tensileForceValue.X, tensileForceValue.TensileForce));

            double beta = tensileForceValue.GetShearInReínforcement(EndAnchorageLength, referencePoint);

            // The position test checks nearness to either end using MaksimalAnchorageLength,
            // whatever AnchorageEnd is.
            if (val < beta && (tensileForceValue.X <= MaksimalAnchorageLength + StartPoint || tensileForceValue.X >= EndPoint - MaksimalAnchorageLength))
            {
                val = beta;
                beamSection = item;
                CriticalTensileForcePoint = (tensileForceValue.X, tensileForceValue.TensileForce);
            }
        }
        // Replaces the public list with this pass's forces.
        this.TensileForces = TensileForces;
        return beamSection;
    }

    private void SetAnchorageLength()
    {
        SetCalculationalLimits();

        List<BeamSection> relevantBeamSectsions = GetRelevantBeamSections();

        // check is the required force divided by the anchored force, and the loop repeats while it
        // exceeds 1. For example, 150/120 = 1.25 forces another step, while 150/160 stops the
        // loop.
        double check = double.MaxValue;
        double max = 2;

        // Starting at -0.005 makes the first pass run with exactly 0.
        EndAnchorageLength = 0 - 0.005;
        while (check > 1)
        {
            EndAnchorageLength += 0.005;

            // The critical section can change between passes, because the ratio depends on
            // EndAnchorageLength.
            CriticalBeamSection = GetCriticalBeamSection(relevantBeamSectsions);
            ConcreteSection = CriticalBeamSection.ConcreteSection;

            if (!CheckInput())
            {
                ValidCalculation = false;
                throw new Exception("Invalid input");
            }
            // The neutral axis comes from bending about y with the critical section's NEd and
            // MyEd, and it decides which bars count as in tension.
            var concreteSectionCalculator = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, CriticalBeamSection.SectionalForce.NEd, CriticalBeamSection.SectionalForce.MyEd, CriticalBeamSection.SectionalForce.MyEdValueType, AlphaCC);

            var momentValuetype = CriticalBeamSection.SectionalForce.MyEdValueType;

            var coorectNeutralAxis = concreteSectionCalculator.GetNeutralAxisDepth();

            var angorage = new AnchoragedForceCalculator(CriticalBeamSection, DesignFactors, TranseversePressure);

            TensionsLongitudinalReinforcement = ConcreteSection.GetLongitudinalReinforcementInTension(momentValuetype, coorectNeutralAxis);

            AnchorageLongitudinalReinforcements = angorage.GetTensionAnchorageValue(TensionsLongitudinalReinforcement);
            SetAnchorageGraph();
            // Reads the curve that SetAnchorageGraph built just above at the critical section's
            // AnchoragedLength, so that call must come first.
            check = CriticalTensileForcePoint.TensileForce / GetAnchorageForceAtX(CriticalBeamSection.AnchoragedLength);

            // Stops once EndAnchorageLength reaches the longest bar anchorage length or passes 2,
            // and clamps it to the smaller of the two. For example, a longest length of 0.9 stops
            // the loop at 0.9 even while check is above 1.
            if (EndAnchorageLength >= AnchorageLongitudinalReinforcements.Max(item => item.AnchorageLength) || EndAnchorageLength > max)
            {
                EndAnchorageLength = Math.Min(max, AnchorageLongitudinalReinforcements.Max(item => item.AnchorageLength));
                break;
            }
        }


        // Only bars in tension on the last pass count, and the largest minimum among them governs.
        // The curve is rebuilt with the raised length, and a length of 0 stays unchanged.
        double minLength = AnchorageLongitudinalReinforcements.Where(item => TensionsLongitudinalReinforcement.Contains(item.LongitudinalReinforcement)).Max(item => item.MinimumAnchorageLength);
        if (EndAnchorageLength > 0 && EndAnchorageLength < minLength)
        {
            EndAnchorageLength = minLength;
            SetAnchorageGraph();
        }

        ValidCalculation = true;
    }

    /// <summary>
    /// The curve starts at (-EndAnchorageLength, 0), and each bar develops its force linearly up to
    /// its own anchorage length. At each distinct length, the total is the sum of Force × min(x /
    /// length, 1). For example, bars of 10 at 0.4 and 20 at 0.8 give 20 at 0.4 and 30 at 0.8,
    /// shifted left by EndAnchorageLength. A last point at the window limit holds the force flat.
    /// </summary>
    private void SetAnchorageGraph()
    {
        var graph1 = AnchorageLongitudinalReinforcements.OrderBy(item => item.AnchorageLength).Select(item => (X: item.AnchorageLength, Force: item.AnchorageForce)).ToList();
        var xGraph = graph1.Select(item => item.X).Distinct().ToList();

        AnchoredForces = [(-EndAnchorageLength, 0)];

        foreach (var item1 in xGraph)
        {
            double AnchorageForce = 0.0;
            foreach (var item2 in graph1)
            {
                AnchorageForce += item2.Force * Math.Min(item1 / item2.X, 1.0);
            }
            AnchoredForces.Add((item1 - EndAnchorageLength, AnchorageForce));
        }

        AnchoredForces.Add((Math.Min(1.5 * MaksimalAnchorageLength, (BeamLength * 0.45)), AnchoredForces.Last().Force));
    }

    /// <summary>
    /// Allows only bending about y with VzEd shear and MxEd torsion. Any MzEd, NEd or VyEd, a
    /// non-positive partial factor, a null section or a zero beam length fails the check.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;

        if (CriticalBeamSection.SectionalForce.MzEd != 0) return false;
        if (CriticalBeamSection.SectionalForce.NEd != 0) return false;
        if (CriticalBeamSection.SectionalForce.VyEd != 0) return false;

        if (CriticalBeamSection.ConcreteSection == null) return false;

        if (BeamLength == 0) return false;

        return true;
    }

    /// <summary>
    /// Linear interpolation on AnchoredForces, where the EndAnchorageLength shift applied to both
    /// sides cancels out. Beyond the last point it returns the last force, and where no segment
    /// brackets x (for example below the first point) it returns 0. For example, (0.3, 20) and
    /// (0.7, 30) give 25 at x = 0.5.
    /// </summary>
    private double GetAnchorageForceAtX(double x)
    {
        double length = x + EndAnchorageLength;

        var forceList = AnchoredForces.Select(item => item.Force).ToList();
        var xList = AnchoredForces.Select(item => item.X + EndAnchorageLength).ToList();

        if (length > xList.Last())
        {
            return forceList.Last();
        }
        else
        {
            for (int i = 0; i < xList.Count - 1; i++)
            {
                if (xList[i] <= length && length < xList[i + 1])
                {
                    return (forceList[i] + ((forceList[i + 1] - forceList[i]) / (xList[i + 1] - xList[i]) * (length - xList[i])));
                }
            }
        }
        return 0;
    }
}
