/*
 * Holds one column model: its load cases, supports, four load combination collections (ULS, SLS,
 * fire and ALS), column properties and settings, and funnels change notifications from all of them
 * into one PropertiesChangedEvent. Every property setter follows the same sequence: reject null,
 * ignore reassignment of the current instance, unsubscribe the old child, subscribe the new one,
 * then raise the model event. Changes coming from load cases also raise LoadCasesChangedEvent.
 * Query methods flatten loads across load cases or find the extreme locations. LoadTemplate copies
 * settings, load case options and combinations from another model by name, and Clone round-trips
 * the model through the data model adapters.
 */
using DaldaVo.Library.Models.Settings;

namespace DaldaVo.Library.Models;

/// <summary>
/// Column model containing loads, supports, section etc.
/// </summary>
/// <seealso cref="System.ICloneable" />
public class DaldaVoModel : ICloneable
{

    /// <summary>
    /// The backing fields are nullable only so the setters can tell a first assignment from a
    /// replacement. The constructor fills every one and no setter accepts null, so the getters'
    /// NullReferenceException is reached only if a field is read before it has been assigned.
    /// </summary>
    private Models.LoadCases.LoadCaseCollection? _loadCases;
    private Models.Supports.SupportCollection? _supports;
    private PropertyChangedCollection<LoadCombinations.LoadCombination>? _ulsLoadCombinations;
    private PropertyChangedCollection<LoadCombinations.SLSLoadCombination>? _slsLoadCombinations;
    private PropertyChangedCollection<LoadCombinations.LoadCombination>? _fireLoadCombinations;
    private PropertyChangedCollection<LoadCombinations.LoadCombination>? _alsLoadCombinations;

    /// <summary>
    /// Backs ColumnProperties despite its name.
    /// </summary>
    private DaldaVo.Library.Models.ColumnProperties.ColumnProperties? _beamProperties;
    private DesignSettings? _designSettings;
    private BucklingSettings? _bucklingSettings;
    private DocumentationSettings? _documentationSettings;
    private FireSettings? _fireSettings;

    /// <summary>
    /// Each assignment goes through its property setter, so every child collection and settings
    /// object is subscribed from the start. No outside handler can be attached yet, so these
    /// assignments raise nothing. The design code is used only by DesignSettings, and the column
    /// properties always start as SteelColumnProperties.
    /// </summary>
    public DaldaVoModel(Enums.DesignCode designCode)
    {

        LoadCases = new LoadCases.LoadCaseCollection();
        Supports = new Supports.SupportCollection();
        ULSLoadCombinations = new PropertyChangedCollection<LoadCombinations.LoadCombination>();
        SLSLoadCombinations = new PropertyChangedCollection<LoadCombinations.SLSLoadCombination>();
        FireLoadCombinations = new PropertyChangedCollection<LoadCombinations.LoadCombination>();
        ALSLoadCombinations = new PropertyChangedCollection<LoadCombinations.LoadCombination>();
        DesignSettings = new(designCode);
        FireSettings = new();
        ColumnProperties = new Models.ColumnProperties.SteelColumnProperties();
        BucklingSettings = new();
        DocumentationSettings = new();
    }

    /// <summary>
    /// When a child raises its own event, the forwarded PropertiesChangedEvent carries that child
    /// as sender. When a property is replaced, the sender is this model. LoadCasesChangedEvent is
    /// always sent with this model as sender.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    public event EventHandler<EventArgs>? LoadCasesChangedEvent;
    public LoadCases.LoadCaseCollection LoadCases
    {
        get => _loadCases ?? throw new NullReferenceException("LoadCases is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(LoadCases)); }
            if (value == _loadCases) { return; }
            // Detaching the old collection stops it from notifying this model after it has been
            // replaced. Without this, both the old and the new collection would raise events here.
            if (_loadCases != null) { LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent; }

            _loadCases = value;

            // Load cases use their own handler so that edits inside them also raise
            // LoadCasesChangedEvent, not only PropertiesChangedEvent.
            LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
            // LoadCasesChangedEvent is raised before PropertiesChangedEvent, both on replacement
            // and in the forwarded handler.
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    /// <summary>
    /// The four combination collections follow the same replace-and-resubscribe pattern. Their
    /// edits are forwarded only as PropertiesChangedEvent, never as LoadCasesChangedEvent.
    /// </summary>
    public PropertyChangedCollection<LoadCombinations.LoadCombination> ULSLoadCombinations
    {
        get => _ulsLoadCombinations ?? throw new NullReferenceException("ULSLoadCombinations is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(ULSLoadCombinations)); }
            if (value == _ulsLoadCombinations) { return; }
            if (_ulsLoadCombinations != null) { ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _ulsLoadCombinations = value;

            ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
    

    public PropertyChangedCollection<LoadCombinations.SLSLoadCombination> SLSLoadCombinations
    {
        get => _slsLoadCombinations ?? throw new NullReferenceException("SLSLoadCombinations is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(SLSLoadCombinations)); }
            if (value == _slsLoadCombinations) { return; }
            if (_slsLoadCombinations != null) { SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _slsLoadCombinations = value;

            SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    public PropertyChangedCollection<LoadCombinations.LoadCombination> FireLoadCombinations
    {
        get => _fireLoadCombinations ?? throw new NullReferenceException("FireLoadCombinations is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(FireLoadCombinations)); }
            if (value == _fireLoadCombinations) { return; }
            if (_fireLoadCombinations != null) { FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _fireLoadCombinations = value;

            FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    
    public PropertyChangedCollection<LoadCombinations.LoadCombination> ALSLoadCombinations
    {
        get => _alsLoadCombinations ?? throw new NullReferenceException("ALSLoadCombinations is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(ALSLoadCombinations)); }
            if (value == _alsLoadCombinations) { return; }
            if (_alsLoadCombinations != null) { ALSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _alsLoadCombinations = value;

            ALSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }



    /// <summary>
    /// Gets or sets the supports.
    /// </summary>
    /// <value>
    /// The supports.
    /// </value>
    public Supports.SupportCollection Supports
    {
        get => _supports ?? throw new NullReferenceException("Supports is not instantiated");
        set
        {
            if (value == null) { throw new ArgumentNullException(nameof(Supports)); }
            if (value == _supports) { return; }
            if (_supports != null) { Supports.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _supports = value;

            Supports.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Gets or sets the column properties.
    /// </summary>
    /// <value>
    /// The column properties.
    /// </value>
    public Models.ColumnProperties.ColumnProperties ColumnProperties
    {
        get => _beamProperties ?? throw new NullReferenceException("ColumnProperties is not instantiated");
        set
        {
            // The null check comes after this line, at assignment, so a null value still passes
            // the equality test and the old unsubscription before the exception is thrown.
            if (value == _beamProperties) { return; }
            if (_beamProperties != null) { ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent; }
            // Removing a handler that is not attached does nothing, so this line only ensures that
            // the subscription below leaves exactly one handler on the new value, even if this
            // model's handler was attached to it before.
            if (value != null) { value.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));

            ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public DesignSettings DesignSettings
    {
        get => _designSettings ?? throw new NullReferenceException("DesignSettings is not instantiated");
        set
        {
            // The settings setters share one pattern: equality check first, then unsubscribe the
            // old object, then a null check at assignment via ?? throw.
            if (value == _designSettings) { return; }
            if (_designSettings != null) { DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));

            DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public BucklingSettings BucklingSettings
    {
        get => _bucklingSettings ?? throw new NullReferenceException("BucklingSettings is not instantiated");
        set
        {
            if (value == _bucklingSettings) { return; }
            if (_bucklingSettings != null) { BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));

            BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public DocumentationSettings DocumentationSettings
    {
        get => _documentationSettings ?? throw new NullReferenceException("DocumentationSettings is not instantiated");
        set
        {
            if (value == _documentationSettings) { return; }
            if (_documentationSettings != null) { DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

            DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    public FireSettings FireSettings
    {
        get => _fireSettings ?? throw new NullReferenceException("FireSettings is not instantiated");
        set
        {
            if (value == _fireSettings) { return; }
            if (_fireSettings != null) { FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent; }

            _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

            FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns a new read-only list in ULS, SLS, fire, ALS order. Later changes to the model's
    /// collections do not alter it. SLS entries are returned through the base LoadCombination type.
    /// </summary>
    public IReadOnlyList<LoadCombinations.LoadCombination> GetAllLoadCombinations()
    {
        var list = new List<LoadCombinations.LoadCombination>();
        list.AddRange(ULSLoadCombinations);
        list.AddRange(SLSLoadCombinations);
        list.AddRange(FireLoadCombinations);
        list.AddRange(ALSLoadCombinations);
        return list.AsReadOnly();
    }

    /// <summary>
    /// Collects candidate locations from the supports and from every load case. For supports it
    /// takes only Supports.GetMaxLocation, and only when at least one active support exists. For
    /// loads it takes each point load location and both ends of each distributed load. For example,
    /// a support maximum of 3.5, a point load at 2 and a distributed load from 1 to 4 give 4.
    /// </summary>
    public double GetMaxLocation()
    {
        var locations = new List<double>();

        if (Supports.GetAllActiveSupports().Any()) { locations.Add(Supports.GetMaxLocation()); }

        foreach (var lc in LoadCases)
        {
            // Only PointLoads and DistributedLoads contribute locations here; NormalPointLoads are
            // not read.
            locations.AddRange(lc.PointLoads.Select(item2 => item2.Location));
            locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
            locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
        }

        // With no active supports and no loads the list is empty and 0 is returned instead of
        // letting Max throw. When the list has values, negative ones are returned as they are.
        double x = locations.Any() ? locations.Max() : 0;

        return x;
    }

    /// <summary>
    /// Mirrors GetMaxLocation using minima, with the same sources. An empty model therefore reports
    /// 0 from both methods, i.e. a zero-length range.
    /// </summary>
    public double GetMinLocation()
    {
        var locations = new List<double>();

        if (Supports.GetAllActiveSupports().Any()) { locations.Add(Supports.GetMinLocation()); }

        foreach (var lc in LoadCases)
        {
            locations.AddRange(lc.PointLoads.Select(item2 => item2.Location));
            locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
            locations.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
        }

        double x = locations.Any() ? locations.Min() : 0;

        return x;
    }

    /// <summary>
    /// Concatenates the point loads of all load cases in load case order into a new list. The
    /// returned read-only wrapper does not change when load cases are edited later, though the load
    /// objects in it are the model's own.
    /// </summary>
    public IReadOnlyList<Models.Loads.PointLoad> GetPointLoads()
    {
        List<Models.Loads.PointLoad> pointLoads = new();

        foreach (LoadCases.LoadCase loadCase in LoadCases)
        {
            pointLoads.AddRange(loadCase.PointLoads);
        }

        return pointLoads.AsReadOnly();
    }

    /// <summary>
    /// Reads the separate NormalPointLoads collection of each load case, in load case order.
    /// </summary>
    public IReadOnlyList<Models.Loads.NormalPointLoad> GetNormalPointLoads()
    {
        List<Models.Loads.NormalPointLoad> pointLoads = new();

        foreach (LoadCases.LoadCase loadCase in LoadCases)
        {
            pointLoads.AddRange(loadCase.NormalPointLoads);
        }

        return pointLoads.AsReadOnly();
    }



    public IReadOnlyList<Models.Loads.DistributedLoad> GetDistributedLoads()
    {
        List<Models.Loads.DistributedLoad> distributedLoads = new();

        foreach (LoadCases.LoadCase loadCase in LoadCases)
        {
            distributedLoads.AddRange(loadCase.DistributedLoads);
        }
        return distributedLoads.AsReadOnly();
    }
     

    /// <summary>
    /// Merges the template into this model in a fixed order. First it builds the load group map,
    /// then assigns settings, then updates load cases, and only then updates combinations.
    /// Combinations must come last because their factors are resolved against this model's load
    /// cases by name.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {

        var loadGroupMap = new Dictionary<LoadCases.LoadGroup, LoadCases.LoadGroup>();
        foreach (var loadGroup in Model.LoadCases.GetLoadGroupOptions())
        {
            // Each of the template's load group options maps to this model's group of the same
            // Type. If the template lists a group twice, Dictionary.Add throws ArgumentException.
            loadGroupMap.Add(loadGroup, LoadCases.GetLoadGroupByType(loadGroup.Type));
        }

        // The template's settings objects are assigned by reference, not copied. From then on both
        // models share and subscribe to the same DesignSettings and FireSettings instances.
        DesignSettings = Model.DesignSettings;
        FireSettings = Model.FireSettings;

        foreach (var loadCase in Model.LoadCases)
        {
            // Load cases are matched by name. Only IncludeSelfWeight and LoadGroup are copied; the
            // loads themselves are left untouched.
            var loadCaseResult = LoadCases.GetByName(loadCase.Name);

            loadCaseResult.IncludeSelfWeight = loadCase.IncludeSelfWeight;

            // A template load group missing from the map leaves loadGroup null, and the next line
            // then throws a plain Exception.
            loadGroupMap.TryGetValue(loadCase.LoadGroup, out var loadGroup);
            if (loadGroup == null) throw new Exception("Unable to map loadgroup");
            loadCaseResult.LoadGroup = loadGroup;
        }


        // ULS, SLS, ALS and fire combinations are merged in that order, each through
        // GetOrAddLoadCombination followed by CopyLoadCasesAndFactors.
        foreach (var lc in Model.ULSLoadCombinations)
            CopyLoadCasesAndFactors(GetOrAddLoadCombination(ULSLoadCombinations, lc.Name), lc);

        foreach (var lc in Model.SLSLoadCombinations)
        {
            var existingSLSLoadCombination = GetOrAddLoadCombination(SLSLoadCombinations, lc.Name);
            // SLS combinations additionally take over the template's check flags and their limits
            // before their factors are copied.
            existingSLSLoadCombination.DeflectionCheck = lc.DeflectionCheck;
            existingSLSLoadCombination.DeflectionLimit = lc.DeflectionLimit;
            existingSLSLoadCombination.CrackWidthCheck = lc.CrackWidthCheck;
            existingSLSLoadCombination.CrackWidthLimit = lc.CrackWidthLimit;
            existingSLSLoadCombination.RelativeStressLimit = lc.RelativeStressLimit;
            existingSLSLoadCombination.RelativeStressCheck = lc.RelativeStressCheck;
            existingSLSLoadCombination.FinalDeflectionCheck = lc.FinalDeflectionCheck;
            CopyLoadCasesAndFactors(existingSLSLoadCombination, lc);
        }

        foreach (var lc in Model.ALSLoadCombinations)
            CopyLoadCasesAndFactors(GetOrAddLoadCombination(ALSLoadCombinations, lc.Name), lc);

        foreach (var lc in Model.FireLoadCombinations)
            CopyLoadCasesAndFactors(GetOrAddLoadCombination(FireLoadCombinations, lc.Name), lc);
    }

    /// <summary>
    /// Combinations match by name ignoring case. An unmatched name gets a new combination
    /// appended, and combinations present only in this model are left in place. The name is
    /// overwritten with the template's spelling, so only its letter case can change for a matched
    /// combination.
    /// </summary>
    private static T GetOrAddLoadCombination<T>(PropertyChangedCollection<T> loadCombinations, string name) where T : LoadCombinations.LoadCombination, new()
    {
        var existingLoadCombination = loadCombinations.FirstOrDefault(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
        if (existingLoadCombination == null)
        {
            existingLoadCombination = new T();
            loadCombinations.Add(existingLoadCombination);
        }
        existingLoadCombination.Name = name;
        return existingLoadCombination;
    }

    /// <summary>
    /// For each template entry, this finds this model's load case by name, ignoring case. First
    /// throws InvalidOperationException when no load case has that name. It then updates the factor
    /// of the entry pointing at that load case, or appends a new entry. Entries that exist only in
    /// this combination are kept. For example, an existing G×1.2 merged with a template of G×1.35
    /// and Q×1.5 becomes G×1.35 and Q×1.5.
    /// </summary>
    private void CopyLoadCasesAndFactors(LoadCombinations.LoadCombination existingLoadCombination, LoadCombinations.LoadCombination templateLoadCombination)
    {
        foreach (LoadCombinations.LoadCaseAndFactor lcf in templateLoadCombination.LoadCasesAndFactors)
        {
            LoadCases.LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
            // Entries are matched against the resolved load case object, not against the
            // template's load case. This is why template combinations end up referring to this
            // model's own load cases.
            LoadCombinations.LoadCaseAndFactor? loadCaseAndFactor = existingLoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
            if (loadCaseAndFactor == null)
            {
                loadCaseAndFactor = new LoadCombinations.LoadCaseAndFactor(loadCase, lcf.Factor);
                existingLoadCombination.LoadCasesAndFactors.Add(loadCaseAndFactor);
            }
            loadCaseAndFactor.LoadCase = loadCase;
            loadCaseAndFactor.Factor = lcf.Factor;
        }
    }

    /// <summary>
    /// Builds the copy by converting this model to a data model and back through the adapters. The
    /// clone therefore contains whatever those adapters carry across.
    /// </summary>
    public object Clone()
    {
        var dataModel = Adapters.ModelToDataModelAdapter.GetDataModel(this);
        return Adapters.DataModelToModelAdapter.GetModel(dataModel);
    }

    /// <summary>
    /// Forwards the event unchanged, keeping the child as sender, so that listeners of the model
    /// can tell which part raised it.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e) => PropertiesChangedEvent?.Invoke(sender, e);

    private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
        LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
    }


}
