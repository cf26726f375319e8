/*
 * Holds, for one load combination, the stiffness-against-coordinate point series about the Y and Z
 * axes (uncracked, cracked, effective and nominal) plus a cracking-moment series, and answers the
 * range and visibility queries a drawing needs. The constructor copies each series into a
 * read-only list, keeps null for a missing series, and builds a distinct-coordinate query over all
 * Y and Z points. The range helpers pool every non-null Y and Z series, nominal included. The
 * cracking-moment series is left out of all of them.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

public class StiffnessDrawModel
{
    private IEnumerable<double> _distinctCoordinate;

    public StiffnessDrawModel(string loadCombination,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessZAxisUncracked,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessZAxisCracked,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessZAxisEff,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessYAxisUncracked,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessYAxisCracked,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessYAxisEff,
        IEnumerable<StiffnessCoordinateDrawModel> crackingMoment,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessYAxisNominal,
        IEnumerable<StiffnessCoordinateDrawModel> stiffnessZAxisNominal)
    {
        // Only the load combination is required; every series may be null or empty.
        LoadCombination = loadCombination
            ?? throw new ArgumentNullException(nameof(loadCombination));

        StiffnessZAxisUncracked = stiffnessZAxisUncracked?.ToList().AsReadOnly();
        StiffnessZAxisCracked = stiffnessZAxisCracked?.ToList().AsReadOnly();
        StiffnessZAxisEff = stiffnessZAxisEff?.ToList().AsReadOnly();

        StiffnessYAxisUncracked = stiffnessYAxisUncracked?.ToList().AsReadOnly();
        StiffnessYAxisCracked = stiffnessYAxisCracked?.ToList().AsReadOnly();
        StiffnessYAxisEff = stiffnessYAxisEff?.ToList().AsReadOnly();

        CrackingMoment = crackingMoment?.ToList().AsReadOnly();

        StiffnessZAxisNominal = stiffnessZAxisNominal?.ToList().AsReadOnly();
        StiffnessYAxisNominal = stiffnessYAxisNominal?.ToList().AsReadOnly();

        // Distinct is lazy and runs again on each lookup, but the read-only copies keep the result
        // stable; it lists Y points before Z points and keeps each value's first occurrence.
        _distinctCoordinate = GetAllDrawModels().Select(l => l.Coordinate).Distinct();
    }

    public string LoadCombination { get; }

    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessZAxisUncracked { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessZAxisCracked { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessZAxisEff { get; }

    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessYAxisUncracked { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessYAxisCracked { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessYAxisEff { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessYAxisNominal { get; }
    public IReadOnlyList<StiffnessCoordinateDrawModel> StiffnessZAxisNominal { get; }

    public IReadOnlyList<StiffnessCoordinateDrawModel> CrackingMoment { get; }

    /// <summary>
    /// Returns the nearest coordinate by absolute distance; for example, points 0, 0.5 and 1 with
    /// input 0.7 give 0.5. On a tie, the earlier value in Y-then-Z order wins because OrderBy is
    /// stable. With no points at all, First throws InvalidOperationException.
    /// </summary>
    internal double GetClosesCoordinate(double coordinate)
    {
            return _distinctCoordinate.OrderBy(item => Math.Abs(coordinate - item)).First();
    }

    /// <summary>
    /// These Max and Min helpers throw InvalidOperationException when the pooled series hold no
    /// points.
    /// </summary>
    internal double GetMaxCoordinate()
            => GetAllDrawModels().Select(l => l.Coordinate).Max();

    internal double GetMinCoordinate()
        => GetAllDrawModels().Min(l => l.Coordinate);

    internal double GetMaxStiffness()
        => GetAllDrawModels().Select(l => l.Stiffness).Max();

    internal double GetMaxYStiffness()
        => GetAllYStiffnessDrawModels().Max(l => l.Stiffness);

    internal double GetMaxZStiffness()
        => GetAllZStiffnessDrawModels().Max(l => l.Stiffness);

    internal double GetMinStiffness()
        => GetAllDrawModels().Select(l => l.Stiffness).Min();

    /// <summary>
    /// True when either axis lacks uncracked, cracked and effective points; ShowYAxis and ShowZAxis
    /// do not count the nominal series.
    /// </summary>
    internal bool MissingAnAxis()
        => !ShowZAxis() || !ShowYAxis();

    /// <summary>
    /// A null series and an empty one both count as absent through ?. and ?? false.
    /// </summary>
    internal bool ShowYAxis()
        => (StiffnessYAxisUncracked?.Any() ?? false) ||
        (StiffnessYAxisCracked?.Any() ?? false) ||
        (StiffnessYAxisEff?.Any() ?? false);

    internal bool ShowZAxis()
        => (StiffnessZAxisUncracked?.Any() ?? false) ||
        (StiffnessZAxisCracked?.Any() ?? false) ||
        (StiffnessZAxisEff?.Any() ?? false);

    internal bool ShowUncracked()
        => (StiffnessZAxisUncracked?.Any() ?? false) ||
        (StiffnessYAxisUncracked?.Any() ?? false);

    internal bool ShowCracked()
        => (StiffnessZAxisCracked?.Any() ?? false) ||
        (StiffnessYAxisCracked?.Any() ?? false);

    internal bool ShowEffective()
        => (StiffnessYAxisEff?.Any() ?? false) ||
        (StiffnessZAxisEff?.Any() ?? false);

    internal bool ShowNominal()
        => (StiffnessYAxisNominal?.Any() ?? false) ||
        (StiffnessZAxisNominal?.Any() ?? false);

    private IEnumerable<StiffnessCoordinateDrawModel> GetAllDrawModels()
    {
        // Y series come before Z series, which fixes the order the distinct-coordinate lookup
        // sees.
        List<IEnumerable<StiffnessCoordinateDrawModel>> List = [GetAllYStiffnessDrawModels(), GetAllZStiffnessDrawModels()];
        return List.SelectMany(l => l);
    }

    private IEnumerable<StiffnessCoordinateDrawModel> GetAllYStiffnessDrawModels()
    {
        List<IEnumerable<StiffnessCoordinateDrawModel>> List = [];
        // Null series are skipped, so SelectMany never enumerates a null.
        if (StiffnessYAxisUncracked != null) List.Add(StiffnessYAxisUncracked);
        if (StiffnessYAxisCracked != null) List.Add(StiffnessYAxisCracked);
        if (StiffnessYAxisEff != null) List.Add(StiffnessYAxisEff);
        if (StiffnessYAxisNominal != null) List.Add(StiffnessYAxisNominal);

        return List.SelectMany(l => l);
    }

    private IEnumerable<StiffnessCoordinateDrawModel> GetAllZStiffnessDrawModels()
    {
        List<IEnumerable<StiffnessCoordinateDrawModel>> List = [];
        if (StiffnessZAxisUncracked != null) List.Add(StiffnessZAxisUncracked);
        if (StiffnessZAxisCracked != null) List.Add(StiffnessZAxisCracked);
        if (StiffnessZAxisEff != null) List.Add(StiffnessZAxisEff);
        if (StiffnessZAxisNominal != null) List.Add(StiffnessZAxisNominal);

        return List.SelectMany(l => l);
    }
}

/// <summary>
/// One point compared by exact coordinate and stiffness; GetHashCode mixes the same two fields with
/// seed 17 and factor 23, so equal points share a hash.
/// </summary>
public class StiffnessCoordinateDrawModel : IEquatable<StiffnessCoordinateDrawModel>
{
    public StiffnessCoordinateDrawModel(double coordinate, double stiffness)
    {
        Coordinate = coordinate;
        Stiffness = stiffness;
    }

    public double Coordinate { get; init; }
    public double Stiffness { get; init; }

    public override bool Equals(object? obj)
    {
        return Equals(obj as StiffnessCoordinateDrawModel);
    }

    public bool Equals(StiffnessCoordinateDrawModel? other)
    {
        if (other == null)
            return false;

        return Coordinate == other.Coordinate && Stiffness == other.Stiffness;
    }

    public override int GetHashCode()
    {
        int hash = 17;
        hash = hash * 23 + Coordinate.GetHashCode();
        hash = hash * 23 + Stiffness.GetHashCode();
        return hash;
    }


}
