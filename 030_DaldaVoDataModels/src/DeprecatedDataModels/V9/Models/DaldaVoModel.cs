/*
 * Holds version 9 of a DaldaVo beam model: load cases, supports, ULS, SLS and fire load
 * combinations, column properties and design, buckling, documentation and fire settings. Each
 * property setter rejects null, ignores reassignment of the object already held, moves the model's
 * handler from the old child to the new one and then raises PropertiesChangedEvent. Child change
 * events are forwarded upward with their original sender. Load-case changes also raise
 * LoadCasesChangedEvent. Query methods flatten loads and combinations or find the extreme load and
 * support locations, and LoadTemplate merges another model's settings, load groups and
 * combinations into this one by name.
 */
using System.Linq;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Supports;
using DaldaVo.DataModels.Internals;

#pragma warning disable CS0067

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V9.Models.LoadCases.LoadCase;

internal class DaldaVoModel : ISavbleDaldaVoModel
{
    private LoadCaseCollection? _loadCases;
    private SupportCollection? _supports;

    private PropertyChangedCollection<LoadCombination>? _ulsLoadCombinations;

    private PropertyChangedCollection<SLSLoadCombination>? _slsLoadCombinations;
    private PropertyChangedCollection<LoadCombination>? _fireLoadCombinations;
    /// <summary>
    /// Backing field for ColumnProperties, kept under its own name.
    /// </summary>
    private ColumnProperties.ColumnProperties? _beamProperties;
    private DesignSettings? _designSettings;
    private BucklingSettings? _bucklingSettings;
    private DocumentationSettings? _documentationSettings;
    private FireSettings? _fireSettings;

    /// <summary>
    /// Every child object is assigned through its property setter so its change event is hooked
    /// from the start. Once construction ends, no backing field is null, because every setter
    /// rejects null.
    /// </summary>
    public DaldaVoModel(DesignCode designCode)
    {
        LoadCases = new LoadCaseCollection();
        Supports = new SupportCollection();
        ULSLoadCombinations = new PropertyChangedCollection<LoadCombination>();
        SLSLoadCombinations = new PropertyChangedCollection<SLSLoadCombination>();
        FireLoadCombinations = new PropertyChangedCollection<LoadCombination>();
        DesignSettings = new DesignSettings(designCode);
        FireSettings = new FireSettings();
        ColumnProperties = new SteelColumnProperties();
        BucklingSettings = new BucklingSettings();
        DocumentationSettings = new DocumentationSettings();
    }

    /// <summary>
    /// The deserializer starts from Eurocode defaults and then assigns deserialized children
    /// through the setters, which rehook events onto the replacements.
    /// </summary>
    [JsonConstructor]
    public DaldaVoModel() :
        this(DesignCode.Eurocode)
    {
    }

    /// <summary>
    /// Fixed at 9 for every instance and has no setter.
    /// </summary>
    public int Version { get; } = 9;

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    public event EventHandler<EventArgs>? LoadCasesChangedEvent;

    public LoadCaseCollection LoadCases
    {
        // The getter throws if the field is unset, but the constructor sets it and the setter
        // refuses null.
        get => _loadCases ?? throw new NullReferenceException("LoadCases is not instantiated");
        set
        {
            if (value is null) throw new ArgumentNullException(nameof(LoadCases));
            // Reassigning the collection already held returns early, so no handler is doubled and
            // no event fires.
            if (value == _loadCases) return;

            // Unhook from old loadcases collection
            if (_loadCases is not null)
                LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

            _loadCases = value;

            // Hook onto new loadcases collection
            LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

            // Replacing the load cases raises both events, because listeners of
            // LoadCasesChangedEvent and of general changes each need to know.
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
    {
        get =>
            _ulsLoadCombinations ?? throw new NullReferenceException("ULSLoadCombinations is not instantiated");
        set
        {
            if (value is null) throw new ArgumentNullException(nameof(ULSLoadCombinations));
            if (value == _ulsLoadCombinations) return;

            if (_ulsLoadCombinations != null)
                ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _ulsLoadCombinations = value;

            // The combination collection forwards through _PropertiesChangedEvent, so a change
            // inside it raises only PropertiesChangedEvent and not LoadCasesChangedEvent.
            ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
    {
        get =>
            _slsLoadCombinations ?? throw new NullReferenceException("SLSLoadCombinations is not instantiated");
        set
        {
            if (value is null) throw new ArgumentNullException(nameof(SLSLoadCombinations));
            if (value == _slsLoadCombinations) return;

            if (_slsLoadCombinations != null)
                SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _slsLoadCombinations = value;

            SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<LoadCombination> FireLoadCombinations
    {
        get =>
            _fireLoadCombinations ?? throw new NullReferenceException("FireLoadCombinations is not instantiated");
        set
        {
            if (value is null) throw new ArgumentNullException(nameof(FireLoadCombinations));
            if (value == _fireLoadCombinations) return;

            if (_fireLoadCombinations != null)
                FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _fireLoadCombinations = value;

            FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public SupportCollection Supports
    {
        get => _supports ?? throw new NullReferenceException("Supports is not instantiated");
        set
        {
            if (value is null) throw new ArgumentNullException(nameof(Supports));
            if (value == _supports) return;

            if (_supports != null) Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _supports = value;

            Supports.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }


    public ColumnProperties.ColumnProperties ColumnProperties
    {
        get =>
            _beamProperties ?? throw new NullReferenceException("ColumnProperties is not instantiated");
        set
        {
            if (value == _beamProperties) return;

            if (_beamProperties != null) ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
            // Removing the handler from the incoming object first means it ends up subscribed
            // exactly once, even if it was already hooked, since removing an absent handler does
            // nothing.
            if (value != null) value.PropertiesChangedEvent -= _PropertiesChangedEvent;


            // A null value throws here after the old object has already been unhooked.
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
            if (value == _designSettings) return;

            if (_designSettings != null) DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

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
            if (value == _bucklingSettings) return;

            if (_bucklingSettings != null) BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));

            BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public DocumentationSettings DocumentationSettings
    {
        get =>
            _documentationSettings ?? throw new NullReferenceException("DocumentationSettings is not instantiated");
        set
        {
            if (value == _documentationSettings) return;

            if (_documentationSettings != null)
                DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _documentationSettings =
                value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

            DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public FireSettings FireSettings
    {
        get => _fireSettings ?? throw new NullReferenceException("FireSettings is not instantiated");
        set
        {
            if (value == _fireSettings) return;

            if (_fireSettings != null) FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

            FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Builds a new list on each call in the order ULS, then SLS, then fire. The returned read-only
    /// view does not follow later changes to the three collections.
    /// </summary>
    public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
    {
        var result = new List<LoadCombination>();
        result.AddRange(ULSLoadCombinations);
        result.AddRange(SLSLoadCombinations);
        result.AddRange(FireLoadCombinations);
        return result.AsReadOnly();
    }

    /// <summary>
    /// Collects the support extreme and every point-load location and distributed-load start and
    /// end across all load cases, then takes the largest. For example, active supports reaching 6,
    /// a point load at 8 and a distributed load from 2 to 10 give 10. With nothing collected the
    /// result is 0.
    /// </summary>
    public double GetMaxLocation()
    {
        var locations = new List<double>();

        // The support extreme is included only when at least one active support exists.
        if (Supports.GetAllActiveSupports().Any())
            locations.Add(Supports.GetMaxLocation());

        foreach (var loadCase in LoadCases)
        {
            locations.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
            locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
            locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
        }

        return locations.Any() ? locations.Max() : 0;
    }

    /// <summary>
    /// Mirrors GetMaxLocation with Min, so for the example above the result is 2. It also returns 0
    /// when there are no active supports and no loads.
    /// </summary>
    public double GetMinLocation()
    {
        var locations = new List<double>();

        if (Supports.GetAllActiveSupports().Any())
            locations.Add(Supports.GetMinLocation());

        foreach (var loadCase in LoadCases)
        {
            locations.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
            locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
            locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
        }

        return locations.Any() ? locations.Min() : 0;
    }

    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        var result = new List<PointLoad>();
        // Point loads of every load case are appended in load-case order into a fresh list.
        foreach (var loadCase in LoadCases!) result.AddRange(loadCase.PointLoads);

        return result.AsReadOnly();
    }

    public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
    {
        var result = new List<NormalPointLoad>();
        foreach (var loadCase in LoadCases!) result.AddRange(loadCase.NormalPointLoads);

        return result.AsReadOnly();
    }

    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        var result = new List<DistributedLoad>();
        foreach (var loadCase in LoadCases!) result.AddRange(loadCase.DistributedLoads);

        return result.AsReadOnly();
    }

    /// <summary>
    /// Merges the template model into this one instead of replacing it. Load cases are matched by
    /// name, load groups by type, and combinations by case-insensitive name. Combinations and
    /// factors that the template lacks are kept.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {
        // Maps each of the template's load groups to this model's group of the same Type.
        // Dictionary.Add throws if the template lists the same group twice.
        var loadGroupMap = new Dictionary<LoadGroup, LoadGroup>();

        foreach (var lo in Model.LoadCases.GetLoadGroupOptions())
            loadGroupMap.Add(lo, LoadCases.GetLoadGroupByType(lo.Type));

        // The template's settings objects themselves become this model's. Each setter moves the
        // event hook and raises PropertiesChangedEvent.
        DesignSettings = Model.DesignSettings;
        FireSettings = Model.FireSettings;

            foreach (var loadCase in Model.LoadCases)
            {
                // Only IncludeSelfWeight and the load group are copied onto the matching local
                // load case. Its loads are left as they are.
                var existingLoadCase = LoadCases.GetByName(loadCase.Name);

                existingLoadCase.IncludeSelfWeight = loadCase.IncludeSelfWeight;

                loadGroupMap.TryGetValue(loadCase.LoadGroup, out var loadGroup);

                // A template load case whose group has no entry in the map stops the merge with an
                // exception. Changes made before this point stay applied.
                if (loadGroup == null) throw new Exception("Unable to map loadgroup");

                existingLoadCase.LoadGroup = loadGroup;
            }

            foreach (var lc in Model.ULSLoadCombinations)
            {
                // Lookup ignores case. An unmatched name creates and adds a new combination, which
                // fires the collection's change event.
                var newLC = ULSLoadCombinations.FirstOrDefault(item =>
                    string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (newLC == null)
                {
                    newLC = new LoadCombination();
                    ULSLoadCombinations.Add(newLC);
                }

                // The template's spelling of the name wins. For example, a local "uls1" is renamed
                // "ULS1".
                newLC.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException if this model has no load case with
                    // that name, ignoring case. Factors must therefore refer to load cases that
                    // already exist locally.
                    var loadCase = LoadCases.First(item =>
                        string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    // An existing factor entry is matched by the local load-case instance, not by
                    // name, so each load case gets at most one entry here. For example, local G
                    // 1.2 merged with template G 1.35 and Q 1.5 gives G 1.35 and a new Q 1.5.
                    var existingLCF = newLC.LoadCasesAndFactors.FirstOrDefault(item =>
                        item.LoadCase == loadCase);

                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        newLC.LoadCasesAndFactors.Add(existingLCF);
                    }

                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            foreach (var lc in Model.SLSLoadCombinations)
            {
                var newLC = SLSLoadCombinations.FirstOrDefault(item =>
                    string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (newLC == null)
                {
                    newLC = new SLSLoadCombination();
                    SLSLoadCombinations.Add(newLC);
                }

                newLC.Name = lc.Name;
                // Besides the name, SLS combinations copy every check flag and its limit before
                // the factors are merged in the same way as for ULS.
                newLC.DeflectionCheck = lc.DeflectionCheck;
                newLC.DeflectionLimit = lc.DeflectionLimit;
                newLC.CrackWidthCheck = lc.CrackWidthCheck;
                newLC.CrackWidthLimit = lc.CrackWidthLimit;
                newLC.RelativeStressLimit = lc.RelativeStressLimit;
                newLC.RelativeStressCheck = lc.RelativeStressCheck;
                newLC.FinalDeflectionCheck = lc.FinalDeflectionCheck;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item =>
                        string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var existingLCF = newLC.LoadCasesAndFactors.FirstOrDefault(item =>
                        item.LoadCase == loadCase);

                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        newLC.LoadCasesAndFactors.Add(existingLCF);
                    }

                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            // Fire combinations use the same name matching and factor merge as ULS combinations.
            foreach (var lc in Model.FireLoadCombinations)
            {
                var newLC = FireLoadCombinations.FirstOrDefault(item =>
                    string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (newLC == null)
                {
                    newLC = new LoadCombination();
                    FireLoadCombinations.Add(newLC);
                }

                newLC.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item =>
                        string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var existingLCF = newLC.LoadCasesAndFactors.FirstOrDefault(item =>
                        item.LoadCase == loadCase);

                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        newLC.LoadCasesAndFactors.Add(existingLCF);
                    }

                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }
    }

    /// <summary>
    /// Forwards a child's change with the child as sender, so subscribers can tell which part
    /// changed.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }

    /// <summary>
    /// Raises the general event with the original sender first, then LoadCasesChangedEvent with
    /// this model as sender.
    /// </summary>
    private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
        LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
