using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.LoadCombinations;
/// <summary>
/// Base load combination. It raises PropertiesChangedEvent when its name or case collection
/// changes, and it forwards events raised by that collection, so listeners on the combination also
/// see edits to its cases.
/// </summary>
internal class LoadCombination : IPropertyChanged
{
    private PropertyChangedCollection<LoadCaseAndFactor>? _loadCasesAndFactors;

    private string _name = "Load combination 1";

    /// <summary>
    /// Assigned through the property so the collection subscription is set up; the backing field is
    /// null only until this line runs.
    /// </summary>
    public LoadCombination()
    {
        LoadCasesAndFactors = new PropertyChangedCollection<LoadCaseAndFactor>();
    }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    /// <summary>
    /// Gets or sets the name of the load combination.
    /// </summary>
    /// <example>Load combination 1</example>
    public string Name
    {
        get { return _name; }

        set
        {
            // Setting the current name raises no event. Null or empty names throw
            // ArgumentNullException.
            if (value == Name) { return; }
            if (string.IsNullOrEmpty(value)) { throw new ArgumentNullException(nameof(Name)); }

            _name = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the collection of all load cases and factors inside this load combination
    /// </summary>
    public PropertyChangedCollection<LoadCaseAndFactor> LoadCasesAndFactors
    {
        get => _loadCasesAndFactors ?? throw new NullReferenceException("LoadCasesAndFactors is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(LoadCasesAndFactors));
            // Assigning the same collection again returns early, so the handler is never
            // subscribed twice.
            if (value == _loadCasesAndFactors) { return; }                   // return if there is no change

            // Unsubscribe from the old collection first, or it would keep raising events on this
            // combination after being replaced.
            if (_loadCasesAndFactors != null)
                LoadCasesAndFactors.PropertiesChangedEvent -= LoadCasesAndFactors_PropertiesChangedEvent;    // remove the existing event from LoadCasesAndFactors
            _loadCasesAndFactors = value;                                    // set new "LoadCasesAndFactors" collection
            LoadCasesAndFactors.PropertiesChangedEvent += LoadCasesAndFactors_PropertiesChangedEvent;      // subscribe to changes in the LoadCasesAndFactors property

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns all point loads from the load cases in the load combination
    /// </summary>
    /// <returns>All point loads from the load cases in the load combination</returns>
    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        // Loads follow the order of LoadCasesAndFactors; an empty collection gives an empty list.
        var pointLoads = new List<PointLoad>();

        foreach (LoadCaseAndFactor loadCaseAndFactor in LoadCasesAndFactors)
        {
            pointLoads.AddRange(loadCaseAndFactor.GetPointLoads());
        }

        return pointLoads.AsReadOnly();
    }

    /// <summary>
    /// Returns all distributed loads from the load cases in the load combination
    /// </summary>
    /// <returns>All distributed loads from the load cases in the load combination</returns>
    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        var distributedLoads = new List<DistributedLoad>();

        foreach (LoadCaseAndFactor loadCaseAndFactor in LoadCasesAndFactors)
        {
            distributedLoads.AddRange(loadCaseAndFactor.GetDistributedLoads());
        }

        return distributedLoads.AsReadOnly();
    }

    /// <summary>
    /// Invoke the <see cref="PropertiesChangedEvent"/>. Intended to be used by derived classes wanting to invoke the event.
    /// </summary>
    protected void InvokePropertiesChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    /// <summary>
    /// Passes on the original sender, not this combination.
    /// </summary>
    private void LoadCasesAndFactors_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
