/*
 * Pairs one load case with a factor and turns the case's loads into new scaled copies, leaving the
 * originals untouched. LoadCombination holds a collection of these pairs and concatenates their
 * copies. Changing the factor or replacing the case raises PropertiesChangedEvent; edits inside
 * the referenced case are not forwarded from here, since no subscription to the case is made.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases.LoadCase;

internal class LoadCaseAndFactor: IPropertyChanged
{
    #region Public constructors

    /// <summary>
    /// Goes through the setters, so a null case throws and a non-finite factor is rejected.
    /// </summary>
    public LoadCaseAndFactor(LoadCase loadCase, double factor)
    {
        this.LoadCase = loadCase;
        this.Factor = factor;
    }
    /// <summary>
    /// Needed for JsonSerializer
    /// </summary>
    [JsonConstructor]
    public LoadCaseAndFactor() { }

    #endregion Public constructors

    #region Public events

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    #endregion Public events

    #region Public properties

    public LoadCase LoadCase
    {
        get
        {
            // An instance built by the parameterless constructor has no case until LoadCase is
            // assigned, so reading it earlier throws.
            if (_loadCase == null) throw new NullReferenceException("LoadCase is not instantiated");
            return _loadCase;
        }
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(LoadCase));
            if (ReferenceEquals(value, _loadCase)) return;
            _loadCase = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public double Factor
    {
        get { return _factor; }
        set
        {
            if (value == this.Factor) return;
            // Any finite value except double.MaxValue is accepted, including zero and negatives;
            // NaN and infinities throw.
            if (!double.IsFinite(value) ||
               value < double.MinValue ||
               value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Factor), $"'{value}' is not a valid input for {nameof(Factor)}");
            _factor = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public string LoadCaseName
    {
        // For ease use in DataRow
        get
        {
            // Reads and writes go to the referenced case, so a rename here renames the shared
            // LoadCase, with its own validation and rollback, and shows in every other pair using
            // it.
            return this.LoadCase.Name;
        }
        set
        {
            this.LoadCase.Name = value;
        }
    }
    #endregion Public properties

    #region Public methods
    public bool IsLoaded()
    {
        // Both are required: a loaded case with factor 0, the default after the parameterless
        // constructor, counts as unloaded.
        if (this.LoadCase.IsLoaded() &&
            this.Factor != 0) return true;
        return false;
    }

    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        List<PointLoad> pointLoads = new();

        foreach (var pointLoad in this.LoadCase.PointLoads)
        {
            // Each copy multiplies forces and moments by the factor and keeps location and
            // comment; for example StrongAxisLoad 10 with factor 1.35 becomes 13.5.
            pointLoads.Add(new PointLoad()
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                StrongAxisLoad = pointLoad.StrongAxisLoad * this.Factor,
                StrongAxisMoment = pointLoad.StrongAxisMoment * this.Factor,
                WeakAxisLoad = pointLoad.WeakAxisLoad * this.Factor,
                WeakAxisMoment = pointLoad.WeakAxisMoment * this.Factor
            });
        }
        return pointLoads.AsReadOnly();
    }

    public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
    {
        List<NormalPointLoad> normalPointLoads = new();

        foreach (var pointLoad in this.LoadCase.NormalPointLoads)
        {
            // Only NormalLoad is scaled and the eccentricities are copied as they are: NormalLoad
            // 20, eccentricity 0.05 and factor 1.5 give 30 and 0.05.
            normalPointLoads.Add(new NormalPointLoad()
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                NormalLoad = pointLoad.NormalLoad * this.Factor,
                StrongAxisEccentricity = pointLoad.StrongAxisEccentricity,
                WeakAxisEccentricity = pointLoad.WeakAxisEccentricity
            });
        }
        return normalPointLoads.AsReadOnly();
    }

    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        List<DistributedLoad> distributedLoads = new();

        foreach (var distributedLoad in this.LoadCase.DistributedLoads)
        {
            // Scales the normal load and both ends of the strong- and weak-axis line loads;
            // location and comment are copied unchanged.
            distributedLoads.Add(new DistributedLoad()
            {
                Location = distributedLoad.Location,
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad * Factor,
                DistributedStrongAxisLoad = new DistributedLoadValue()
                {
                    Start = distributedLoad.DistributedStrongAxisLoad.Start * Factor,
                    End = distributedLoad.DistributedStrongAxisLoad.End * Factor,
                },
                DistributedWeakAxisLoad = new DistributedLoadValue()
                {
                    Start = distributedLoad.DistributedWeakAxisLoad.Start * Factor,
                    End = distributedLoad.DistributedWeakAxisLoad.End * Factor,
                },
            });
        }
        return distributedLoads.AsReadOnly();
    }
    #endregion Public methods

    #region Private fields

    private double _factor;
    private LoadCase? _loadCase;

    #endregion Private fields
}
