/*
 * Finds, for a reinforced concrete section under an axial force and two moments, the top-fibre
 * concrete strain at which the section forces balance the loads. It then derives the curvature and
 * the section's stiffness terms about the rotated main axes. All work runs from the constructor:
 * the strain is bracketed between a tiny value and Epsilon_cu, refined with BrentSolver over
 * CalculateDifferenceInMomentCapacityToMomentLoad, and replaced by a state at Epsilon_cu when no
 * valid root is found. Each trial strain builds its own calculator through NeutralAxisAngleFinder
 * on a cloned stress-strain relation, and trials for the stored loads are memoized. The chosen
 * calculator feeds the compression-zone polygon and an integrated stiffness matrix, which is
 * shifted to the centroid and rotated by the neutral-axis angle.
 */
namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services;

using BelveZa.Concrete.BendingMomentCapacity.Library.Exceptions;
using BelveZa.Concrete.BendingMomentCapacity.Library.Logger;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using System.Diagnostics;

using MathNet.Numerics.LinearAlgebra;

public class MomentCurvatureService_Biaxial
{
    /// <summary>
    /// Lower end of the strain search, so the first trial uses a non-zero top strain rather than
    /// exactly zero.
    /// </summary>
    private static double epsilonTol = 1e-10;
    private TrapezoidalDecomposition _trapezoidalDecomposition;

    /// <summary>
    /// Trial results for the instance's own Loads, keyed by the text of the trial strain; it grows
    /// by one entry per distinct strain and is never cleared.
    /// </summary>
    private Dictionary<string, IRootFindingResult> memoizationCache = new Dictionary<string, IRootFindingResult>();
    /// <summary>
    /// Logging record of the constructor; every trial evaluation is attached to it as a nested
    /// call.
    /// </summary>
    private MethodCallLoggingModel? methodCall = null;

    #region constructor
    /// <summary>
    /// Performs the whole calculation eagerly, so a constructed instance always carries final
    /// results, and any failure to find a usable state surfaces as an exception from here.
    /// </summary>
    public MomentCurvatureService_Biaxial(
        ConcreteSection concreteSection,
        List<LongitudinalReinforcement> longitudinalReinforcement,
        Loads loads,
        IStressStrainRelations stressStrainRelations,
        
        TrapezoidalDecomposition trapezoidalDecomposition)
    {
        methodCall = LoggerProvider.Instance.LogMethodCallWithStopWatch("Constructor", nameof(MomentCurvatureService_Biaxial));

        ConcreteSection = concreteSection;
        LongitudinalReinforcement = longitudinalReinforcement;
        Loads = loads;
        StressStrainRelations = stressStrainRelations;

        _trapezoidalDecomposition = trapezoidalDecomposition;

        // Must follow SetCalculationResults, because the debug line reads EpsilonC and the chosen
        // calculator.
        SetCalculationResults();
        WriteToResultDebug();

        // Ensure this.ConcreteSectionCalculator is initialized
        if (this.ConcreteSectionCalculator == null)
        {
            throw new ArgumentNullException();
        }

        LoggerProvider.Instance.StopWatchStop(methodCall);
    }
    #endregion

    #region MyRegion
    private ConcreteSection ConcreteSection { get; }
    private List<LongitudinalReinforcement> LongitudinalReinforcement { get; }
    private Loads Loads { get; }
    private IStressStrainRelations StressStrainRelations { get; }
    #endregion

    #region presentation of results
    public double EpsilonC { get; private set; }
    public double Curvature { get; private set; }
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; private set; }
    public double EA { get; private set; }
    public double EIy { get; private set; }
    public double EIz { get; private set; }
    public double EIyz { get; private set; }
    public double YTp { get; private set; }
    public double ZTp { get; private set; }
    #endregion

    /// <summary>
    /// Picks the calculator first, because EpsilonC, Curvature and the stiffness terms all read
    /// from it.
    /// </summary>
    private void SetCalculationResults()
    {
        this.ConcreteSectionCalculator = GetConcreteSectionCalculatorWithFallBacks();

        bool isEquilibriumPossible = this.ConcreteSectionCalculator.GetEquilibriumValidator().IsValidResults();
        bool isLoadAboveMax = IsLoadedAboveMax();
        // A state that is out of equilibrium is still accepted when it sits at the ultimate
        // strain, which is how fallback results from Epsilon_cu get through.
        if (!isEquilibriumPossible && !isLoadAboveMax)
            throw new Exception("Force or moment is not in equilibrium.");

        EpsilonC = GetEpsilonC();
        Curvature = GetCurvature();

        SetMomentOfInertiaToMainAxis();
    }

    #region calculations results
    /// <summary>
    /// Curvature is top strain over neutral-axis depth, e.g. 0.0035 / 0.25 = 0.014 per length unit;
    /// a zero depth gives an infinite double rather than an exception.
    /// </summary>
    private double GetCurvature()
    {
        return GetEpsilonC() / this.ConcreteSectionCalculator.GetNeutralAxisDepth();
    }

    private double GetEpsilonC()
    {
        return this.ConcreteSectionCalculator.StressStrainRelations.EpsilonAtTop;
    }


    /// <summary>
    /// Narrows the interval to one holding a sign change within at most 10 iterations, then lets
    /// Brent refine the strain to 1e-8 within 100 iterations, and accepts the root only if the full
    /// equilibrium check passes.
    /// </summary>
    private ConcreteSectionCalculator GetConcreteSectionCalculator()
    {
        double lowerEpsilonLimit = epsilonTol;
        double upperEpsilonLimit = StressStrainRelations.Epsilon_cu;

        try
        {
            (lowerEpsilonLimit, upperEpsilonLimit) = RootFindingIntervals.FindLowestIntervalWithAtleastOneRoot(CalculateDifferenceInMomentCapacityToMomentLoad, lowerEpsilonLimit, upperEpsilonLimit, maxNumberOfIterations: 10);
        }
        catch (Exception)
        {
            // Any failure of the interval search becomes an EquilibriumException so the fallback
            // path can catch it.
            throw new EquilibriumException("Limits containing a solution with force and moment equilibrium could not be found");
        }

        // Use Brent Solver to find the root within the interval
        if (BrentSolver.TryFindRoot(
            CalculateDifferenceInMomentCapacityToMomentLoad,
            lowerEpsilonLimit,
            upperEpsilonLimit,
            1e-8,
            100,
            10d,
            out double epsilonC))
        {
            // Evaluating the root strain again returns the memoized trial when its key was already
            // produced during the solve.
            var rootResult = (DifferenceInMomentCapacityToMomentLoad)CalculateDifferenceInMomentCapacityToMomentLoad(epsilonC);
            var c = rootResult.ConcreteSectionCalculator;

            bool isValidResults = c.GetEquilibriumValidator().IsValidResults();
            if (isValidResults == true)
                return c;
        }

        throw new EquilibriumException("A solution with force and moment equilibrium could not be found");
    }

    /// <summary>
    /// Only an EquilibriumException triggers the fallbacks; other exceptions from the solve pass
    /// straight through.
    /// </summary>
    private ConcreteSectionCalculator GetConcreteSectionCalculatorWithFallBacks()
    {
        try
        {
            return GetConcreteSectionCalculator();
        }
        catch (EquilibriumException)
        {
            // First fallback: the state at the ultimate strain with the real loads, accepted if
            // the forces alone balance.
            ConcreteSectionCalculator c = ((DifferenceInMomentCapacityToMomentLoad)CalculateDifferenceInMomentCapacityToMomentLoad(StressStrainRelations.Epsilon_cu)).ConcreteSectionCalculator;
            if (c.GetEquilibriumValidator().IsValidForce())
            {
                return c;
            }

            // Second fallback: the same moments with the axial force set to zero; this goes
            // through the two-argument overload, so it bypasses and never fills the memoization
            // cache.
            Loads loads = new Loads(0, Loads.MX, Loads.MY, Loads.IsDefaultLoadAngleMxPositive);

            ConcreteSectionCalculator c2 = ((DifferenceInMomentCapacityToMomentLoad)CalculateDifferenceInMomentCapacityToMomentLoad(StressStrainRelations.Epsilon_cu, loads)).ConcreteSectionCalculator;
            if (c2.GetEquilibriumValidator().IsValidForce())
            {
                return c2;
            }
        }

        // Reached only when the solve and both fallbacks fail to give a force-valid state.
        throw new Exception("A solution with force and moment equilibrium could not be found, and fall back methods failed.");
    }

    /// <summary>
    /// Calculates the difference between the calculated moment capacity and the external moment load.
    /// </summary>
    /// <param name="epsilonC">The strain in the concrete.</param>
    /// <param name="loads">The loads</param>
    /// <returns>The difference as a DifferenceInMomentCapacityToMomentLoad instance.</returns>
    private IRootFindingResult CalculateDifferenceInMomentCapacityToMomentLoad(double epsilonC, Loads loads)
    {
        // The log entry is named after the trial strain, so each trial shows up separately under
        // the constructor's record.
        var methodCallWithStopWatch = LoggerProvider.Instance.LogMethodCallWithStopWatch(
            $"{nameof(CalculateDifferenceInMomentCapacityToMomentLoad)}_{epsilonC}",
            nameof(MomentCurvatureService_Biaxial));
        
        methodCall?.AddNestedCall(methodCallWithStopWatch);

        // Works on a clone so that setting a trial strain never changes the shared
        // StressStrainRelations or the strain of earlier trials.
        IStressStrainRelations? stressStrainRelation = StressStrainRelations.Clone();
        stressStrainRelation.EpsilonAtTop = epsilonC;

        var finder = new NeutralAxisAngleFinder(
            this.ConcreteSection,
            LongitudinalReinforcement,
            loads,
            stressStrainRelation,
            _trapezoidalDecomposition,
            methodCallWithStopWatch);

        var calc = finder.ConcreteSectionCalculator;

        // Calculate the moment capacity
        Reaction results = calc.GetReactions();
        // Moment residual that the root finder drives to zero.
        double totalMomentDifference = results.MTotal - loads.MTotalForEquilibrium;

        double concreteContribution = calc.GetConcreteContribution().Force;
        double reinforcementContribution = calc.GetReinforcementContribution().Sum(item => item.Force);
        double configured = loads.AxialForce;

        // The axial load is added rather than subtracted, so equilibrium means internal forces
        // plus the applied axial force sum to zero.
        double totalForceDifference = concreteContribution + reinforcementContribution + configured;

        DifferenceInMomentCapacityToMomentLoad result = new(calc, totalMomentDifference, totalForceDifference);

        LoggerProvider.Instance.StopWatchStop(methodCallWithStopWatch);
        return result;
    }

    /// <summary>
    /// Calculates the difference between the calculated moment capacity and the external moment load.
    /// </summary>
    /// <param name="epsilonC">The strain in the concrete.</param>
    /// <returns>The difference as a DifferenceInMomentCapacityToMomentLoad instance.</returns>
    private IRootFindingResult CalculateDifferenceInMomentCapacityToMomentLoad(double epsilonC)
    {
        // Key from the strain's text; every entry belongs to the stored Loads, so this overload
        // must not be used for other loads.
        string key = $"{nameof(CalculateDifferenceInMomentCapacityToMomentLoad)}_{epsilonC}";

        // Check if the result is already in the cache
        if (memoizationCache.ContainsKey(key))
        {
            return memoizationCache[key];
        }

        IRootFindingResult result = CalculateDifferenceInMomentCapacityToMomentLoad(epsilonC, Loads);

        // Store the result in the memoization cache
        memoizationCache[key] = result;

        return result;
    }
    #endregion

    #region Debugging
    private void WriteToResultDebug()
    {
        // Prints strain to 8 decimals, neutral-axis depth to 5 and the angle in degrees to 3.
        string debugMessage = $"epsilon = {EpsilonC.ToString("N8")} - xNeu = {this.ConcreteSectionCalculator.GetNeutralAxisDepth().ToString("N5")} - alpha = {this.ConcreteSectionCalculator.GetNeutralAxisAngleInDegrees().ToString("N3")}°";
        Debug.WriteLine(debugMessage);
    }
    #endregion

    #region Bending calculation
    /// <summary>
     /// Sets the moments of Inertia to the main axis.
     /// </summary>
    private void SetMomentOfInertiaToMainAxis()
    {
        // The solved neutral-axis angle drives both the centroid rotation and the final axis
        // rotation.
        double neutralAxisAngle = this.ConcreteSectionCalculator.GetNeutralAxisAngleInRadians();

        SectionalConstants sectionalConstants = GetSectionalConstantsByIntegration();

        // Stiffness matrix about the section's original reference point, before any shift or
        // rotation.
        Matrix<double> KArea = sectionalConstants.GetConstitutiveMatrix();
        Debug.WriteLine("Integration Stiffness");

        sectionalConstants.WriteToDebug();


        double yB = sectionalConstants.yB;
        double zB = sectionalConstants.zB;

        // Rotates the centroid by minus the angle; e.g. at 90° with yB = 1, zB = 0 this gives YTp
        // = 0 and ZTp = -1.
        YTp = yB * Math.Cos(-neutralAxisAngle) - zB * Math.Sin(-neutralAxisAngle);
        ZTp = yB * Math.Sin(-neutralAxisAngle) + zB * Math.Cos(-neutralAxisAngle);

        Matrix<double> A = sectionalConstants.GetAMatrix();
        // Shifting to the centroid first means the later rotation acts about the centroid and not
        // about the original origin.
        Matrix<double> KAreaAtTP = A.Transpose() * KArea * A;
        SectionalConstants TPSectionalConstants = new SectionalConstants(KAreaAtTP);
        Debug.WriteLine("Moved to TP");
        TPSectionalConstants.WriteToDebug();


        Matrix<double> B = GetBMatrix(neutralAxisAngle);
        // Rotates the centroidal matrix into the axes set by the neutral-axis angle; EA sits in
        // the untouched first row and column.
        Matrix<double> KAreaMainAxis = B.Transpose() * KAreaAtTP * B;

        SectionalConstants mainAxisSectionalConstants = new SectionalConstants(KAreaMainAxis);
        Debug.WriteLine("Rotated to main axis y/z");
        mainAxisSectionalConstants.WriteToDebug();

        EA = mainAxisSectionalConstants.EA;
        EIy = mainAxisSectionalConstants.EIy;
        EIz = mainAxisSectionalConstants.EIz;
        EIyz = mainAxisSectionalConstants.EIyz;
        return;
    }

    /// <summary>
    /// Gets the sectional constants by the integration of the stiffness over the cross section
    /// </summary>
    /// <returns></returns>
    private SectionalConstants GetSectionalConstantsByIntegration()
    {
        // Only the compression zone carries concrete stiffness; concrete below the neutral axis is
        // left out.
        Shape shape = CreateCompressionZoneShape();

        List<ReinforcementContribution> reinforcementItems = this.ConcreteSectionCalculator.GetReinforcementContribution();

        double AConcrete =
            shape.GetWeightedA(GetStiffness);

        double ASteel =
            reinforcementItems.Sum(item => item.GetWeightedA());

        double A = AConcrete + ASteel;

        double SyConcrete =
            shape.GetWeightedSy(GetStiffness);

        double SySteel =
              reinforcementItems.Sum(item => item.GetWeightedSy());

        double Sy = SyConcrete + SySteel;

        double SzConcrete =
            shape.GetWeightedSz(GetStiffness);

        double SzSteel =
            reinforcementItems.Sum(item => item.GetWeightedSz());

        double Sz = SzConcrete + SzSteel;

        double IyConcrete =
            shape.GetWeightedIy(GetStiffness);

        // Steel terms come from the reinforcement contributions of the chosen calculator and are
        // summed with the concrete terms.
        double IySteel =
            reinforcementItems.Sum(item => item.GetWeightedIy(0));

        double Iy = IyConcrete + IySteel;

        double IzConcrete =
            shape.GetWeightedIz(GetStiffness);

        double IzSteel =
            reinforcementItems.Sum(item => item.GetWeightedIz(0));

        double Iz = IzConcrete + IzSteel;

        double IyzConcrete =
               shape.GetWeightedIyz(GetStiffness);

        double IyzSteel =
            reinforcementItems.Sum(item => item.GetWeightedIyz(0, 0));

        double Iyz = IyzConcrete + IyzSteel;

        return new SectionalConstants(
            A, Sy, Sz,
            Iy, Iz, Iyz);
    }


    /// <summary>
    /// Gets the B matrix for coordinate system transformation.
    /// </summary>
    /// <param name="angleInRadians">The angle in radians.</param>
    /// <returns></returns>
    private Matrix<double> GetBMatrix(double angleInRadians)
    {

        double sin = Math.Sin(angleInRadians);
        double cos = Math.Cos(angleInRadians);

        // The 1 in the corner keeps the axial term; the lower 2 by 2 block rotates the bending
        // terms, e.g. at 90° cos = 0 and sin = 1.
        Matrix<double> B = Matrix<double>.Build.DenseOfArray(new double[,]
        {
                { 1, 0, 0 },
                { 0, cos, -sin },
                { 0, sin, cos },
        });

        return B;
    }

    #region Integration

    private double GetStiffness(Shape shape, double y)
    {
        // The highest point of the shape is taken as the fibre from which depth is measured.
        var maxY = shape.GetAllCoordinates().Max(item => item.Y);
        return GetStiffness(maxY, y);
    }

    private double GetStiffness(double yMax, double y)
    {
        // Depth below that top fibre, used as the position in the stress and strain distributions.
        double xNeutralAxisToY = yMax - y;

        double stress = this.ConcreteSectionCalculator.StressStrainRelations.GetStressDistribution(xNeutralAxisToY);
        double epsilon = this.ConcreteSectionCalculator.StressStrainRelations.GetEpsilonAtX(xNeutralAxisToY);

        // Secant modulus at that depth, e.g. a stress of 20 at a strain of 0.002 gives 10000.
        double stiffness = stress / epsilon;

        return stiffness;
    }
    #endregion
    #endregion


    #region help methods

    /// <summary>
    /// Closes the polygon: n points give n lines, with the last joining back to the first; an empty
    /// list gives no lines.
    /// </summary>
    private List<StraightLine> CombineCoordinatesToLine(List<Coordinate> coordinates)
    {
        List<StraightLine> lines = new List<StraightLine>();
        for (int i = 0; i < coordinates.Count; i++)
        {
            var start = coordinates[i];
            Coordinate end;
            if (i + 1 < coordinates.Count)
                end = coordinates[i + 1];
            else
                end = coordinates[0];

            lines.Add(new StraightLine(start, end));
        }

        return lines;
    }

    private Shape CreateCompressionZoneShape()
    {
        List<Coordinate> coordinates = new();
        // Copies the rotated section's points, because intersections are inserted into this list
        // below.
        this.ConcreteSectionCalculator.RotatedConcreteSection.Coordinates.ForEach(item => coordinates.Add(new Coordinate(item.X, item.Y)));

        List<StraightLine> sectionLines = CombineCoordinatesToLine(coordinates);

        // Neutral axis height measured down from the topmost point by the depth xNeutralAxis.
        double yNeutralAxis = coordinates.MaxY() - this.ConcreteSectionCalculator.StressStrainRelations.xNeutralAxis;

        Shape shape;
        // When the neutral axis is at or below the lowest point, the whole section is in
        // compression and is used unchanged.
        if (yNeutralAxis <= coordinates.MinY())
        {
            shape = new Shape(sectionLines);
        }
        else
        {
            // The horizontal axis line runs one unit past the section on both sides, so it reaches
            // every edge it should cross.
            StraightLine neutralAxisLine = new StraightLine(
            new Coordinate(coordinates.Min(item => item.X) - 1, yNeutralAxis),
            new Coordinate(coordinates.Max(item => item.X) + 1, yNeutralAxis));


            List<Coordinate> intersectionCoordinates = new();
            foreach (StraightLine line in sectionLines)
            {
                Coordinate? intersection = line.FindIntersection(neutralAxisLine);
                if (intersection != null)
                {
                    // Each crossing is inserted right after its edge's start point, so the outline
                    // order is kept.
                    var index = coordinates.IndexOf(line.Start);
                    intersectionCoordinates.Add(intersection);
                    coordinates.Insert(index + 1, intersection);
                }
            }

            // The split works only with exactly two crossings; any other count throws.
            if (intersectionCoordinates.Count == 2)
            {

                var index1 = coordinates.IndexOf(intersectionCoordinates[0]);
                // Walks the outline from the first crossing to the second; the block below walks
                // from the second back to the first, giving the two sides of the axis.
                var second1 = coordinates.Skip(index1).Concat(coordinates.Take(index1)).ToList();
                var index2 = second1.IndexOf(intersectionCoordinates[1]);
                second1 = second1.Take(index2 + 1).ToList();

                var index3 = coordinates.IndexOf(intersectionCoordinates[1]);
                var second2 = coordinates.Skip(index3).Concat(coordinates.Take(index3)).ToList();
                var index4 = second2.IndexOf(intersectionCoordinates[0]);
                second2 = second2.Take(index4 + 1).ToList();

               

                List<Coordinate> compressionZone;
                // The side with the higher top point lies above the axis and is the compression
                // zone; e.g. a 500-high rectangle with the axis at y = 300 keeps the part holding
                // the corners at y = 500.
                if (second1.MaxY() > second2.MaxY())
                    compressionZone = second1;
                else
                    compressionZone = second2;


                // Drops repeated points, such as a crossing that coincides with an existing
                // corner, so no zero-length edges are built.
                compressionZone = compressionZone.Distinct().ToList();

                List<StraightLine> sectionLines2 = CombineCoordinatesToLine(compressionZone);
                shape = new Shape(sectionLines2);
            }
            else
            {
                throw new Exception();
            }
        }
        return shape;
    }

    private bool IsLoadedAboveMax()
    {
        // True only for a state out of full equilibrium whose top strain equals Epsilon_cu
        // exactly; the fallbacks pass Epsilon_cu itself as the trial strain, so exact equality can
        // match.
        bool isAboveMax =
            this.ConcreteSectionCalculator.GetEquilibriumValidator().IsValidResults() == false &&
            this.ConcreteSectionCalculator.StressStrainRelations.EpsilonAtTop == this.ConcreteSectionCalculator.StressStrainRelations.Epsilon_cu;

        if (isAboveMax == true)
        {
            return true;

        }
        return false;
    }

    #endregion

    #region obsolete
    internal static string ConsoleText = "";
    #endregion
}
