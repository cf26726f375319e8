/*
 * Describes one load combination: a name, a collection of load case and factor pairs, an
 * imperfection direction and an optional load duration. Changes to these, or inside the pairs
 * collection, raise PropertiesChangedEvent, and the Get methods gather the scaled load copies of
 * every pair into one flat list. Subclasses raise the event through InvokePropertiesChanged.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations;

internal class LoadCombination : IPropertyChanged
{
    #region Public constructors
    public LoadCombination()
    {
        // Assigned through the setter so the collection is subscribed from the start.
        LoadCasesAndFactors = new PropertyChangedCollection<LoadCaseAndFactor>();
    }
    #endregion Public constructors

    #region Public events

    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    #endregion Public events

    #region Public properties

    public string Name
    {
        get { return _name; }
        set
        {
            // Unlike LoadCase.Name, a throwing subscriber here leaves the new name in place.
            if (value == this.Name) return;

            if (String.IsNullOrEmpty(value)) throw new ArgumentNullException(nameof(Name));

            _name = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }



    public PropertyChangedCollection<LoadCaseAndFactor> LoadCasesAndFactors
    {
        get
        {
            if (_loadCasesAndFactors == null) throw new NullReferenceException("LoadCasesAndFactors is not instantiated");
            return _loadCasesAndFactors;
        }
        set
        {
            if (value == null) throw new ArgumentNullException(nameof(LoadCasesAndFactors));
            if (ReferenceEquals(value, _loadCasesAndFactors)) return;
            // Removal works with a new delegate instance because delegates compare equal by target
            // and method.
            if (_loadCasesAndFactors != null) LoadCasesAndFactors.PropertiesChangedEvent -= new EventHandler<EventArgs>(LoadCasesAndFactors_PropertiesChangedEvent);
            _loadCasesAndFactors = value;
            LoadCasesAndFactors.PropertiesChangedEvent += new EventHandler<EventArgs>(LoadCasesAndFactors_PropertiesChangedEvent);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public ImperfectionType Imperfection
    {
        get { return _imperfection; }
        set
        {
            if (value == this.Imperfection) return;
            _imperfection = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Null is an allowed value and takes part in the equality check like any other.
    /// </summary>
    public LoadDuration? LoadDuration
    {
        get { return _loadDuration; }
        set
        {
            if (value == this.LoadDuration) return;
            this._loadDuration = value;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }



    #endregion Public properties

    #region Public methods

    public bool IsLoaded()
    {
        // True if at least one pair is loaded; an empty collection gives false.
        if (LoadCasesAndFactors.Any(item => item.IsLoaded())) return true;

        return false;
    }

    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        List<PointLoad> pointLoads = new();
        // Concatenates in pair order without merging, so a case listed twice contributes twice:
        // one point load of 10 under factors 1.35 and 1.5 yields two loads, 13.5 and 15.
        foreach (var item in LoadCasesAndFactors)
        {
            pointLoads.AddRange(item.GetPointLoads());
        }

        return pointLoads.AsReadOnly();
    }

    public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
    {
        List<NormalPointLoad> normalPointLoads = new();
        foreach (var item in LoadCasesAndFactors)
        {
            normalPointLoads.AddRange(item.GetNormalPointLoads());
        }

        return normalPointLoads.AsReadOnly();
    }

    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        List<DistributedLoad> distributedLoads = new List<DistributedLoad>();
        foreach (var item in LoadCasesAndFactors)
        {
            distributedLoads.AddRange(item.GetDistributedLoads());
        }
        return distributedLoads.AsReadOnly();
    }

    #endregion Public methods

    #region Protected methods

    /// <summary>
    /// Needed because C# lets only the declaring class invoke an event; SLSLoadCombination raises
    /// its changes through this.
    /// </summary>
    protected void InvokePropertiesChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    #endregion Protected methods

    #region Private fields
    private string _name = "Load combination 1";
    private PropertyChangedCollection<LoadCaseAndFactor>? _loadCasesAndFactors;
    private ImperfectionType _imperfection = ImperfectionType.StrongAxis;
    public LoadDuration? _loadDuration;
    #endregion Private fields

    #region Private methods

    /// <summary>
    /// Keeps the original sender, so listeners see the pair or collection that changed rather than
    /// this combination.
    /// </summary>
    private void LoadCasesAndFactors_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
    #endregion Private methods
}
