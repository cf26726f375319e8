/*
 * Holds a beam model's load cases, supports, three lists of load combinations and several settings
 * objects, and funnels every child's PropertiesChangedEvent into the model's own
 * PropertiesChangedEvent, so one listener can watch the whole model. Every property setter ignores
 * a reassignment of the held value, unhooks the old child, stores the new one, hooks it and then
 * raises the change event. Getters throw while their backing field is still null. The constructor
 * prevents that by assigning every property. Query methods flatten loads across load cases or find
 * the extent of load and support positions. LoadTemplate merges settings, load cases and
 * combinations from another model, matching by name without regard to case.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models;

internal class DaldaVoModel : DaldaVo.DataModels.Internals.ISavbleDaldaVoModel
{
    public int Version { get; } = 5;

    private Loads.LoadCaseCollection _loadCases;
    private Supports.SupportCollection _supports;
    private PropertyChangedCollection<LoadCombinations.LoadCombination> _ulsLoadCombinations;
    private PropertyChangedCollection<LoadCombinations.SLSLoadCombination> _slsLoadCombinations;
    private PropertyChangedCollection<LoadCombinations.LoadCombination> _fireLoadCombinations;
    /// <summary>
    /// Backing field for the ColumnProperties property.
    /// </summary>
    private ColumnProperties.ColumnProperties _beamProperties;
    private Settings.DesignSettings _designSettings;
    private Settings.BucklingSettings _bucklingSettings;
    private Settings.DocumentationSettings _documentationSettings;
    private Settings.FireSettings _fireSettings;

    /// <summary>
    /// Raised for any change in the model or its children; when forwarded from a child, the sender
    /// is that child rather than this model.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;


    /// <summary>
    /// Raised when the LoadCases collection is replaced or reports a change, in addition to
    /// PropertiesChangedEvent.
    /// </summary>
    public event EventHandler<EventArgs>? LoadCasesChangedEvent;

    /// <summary>
    /// Assigns through the property setters rather than the fields so that each new child gets its
    /// handler subscribed. No listener can be attached yet, so the events raised here reach nobody.
    /// ColumnProperties starts as a SteelColumnProperties instance.
    /// </summary>
    public DaldaVoModel(Enums.DesignCode designCode)
    {
        LoadCases = new Loads.LoadCaseCollection();
        Supports = new Supports.SupportCollection();
        ULSLoadCombinations = new();
        SLSLoadCombinations = new();
        FireLoadCombinations = new();
        DesignSettings = new Settings.DesignSettings(designCode);
        FireSettings = new Settings.FireSettings();
        ColumnProperties = new ColumnProperties.SteelColumnProperties();
        BucklingSettings = new Settings.BucklingSettings();
        DocumentationSettings = new Settings.DocumentationSettings();
    }

    /// <summary>
    /// Used by System.Text.Json: it builds a Eurocode default model, and deserialized property
    /// values then go through the setters, which rewire the change handlers to the new children.
    /// </summary>
    [System.Text.Json.Serialization.JsonConstructor]
    public DaldaVoModel() : this(Enums.DesignCode.Eurocode) { }



    public Loads.LoadCaseCollection LoadCases
    {
        get
        {
            if (_loadCases == null)
                throw new NullReferenceException($"{nameof(LoadCases)} is not instantiated");
            return _loadCases;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            // Returning early on the value already held keeps the handler from being subscribed
            // twice and suppresses a change event for a no-op assignment.
            if (value == _loadCases)
                return;

            // Unhooking before replacing stops a detached collection from still raising events
            // into this model.
            if (_loadCases != null)
                LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

            _loadCases = value;

            LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

            // LoadCasesChangedEvent fires before the general PropertiesChangedEvent, so listeners
            // of the specific event see the change first.
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<LoadCombinations.LoadCombination> ULSLoadCombinations
    {
        get
        {
            if (_ulsLoadCombinations == null)
                throw new NullReferenceException($"{nameof(ULSLoadCombinations)} is not instantiated");
            return _ulsLoadCombinations;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            // Same pattern as LoadCases, but a change here raises only PropertiesChangedEvent.
            if (value == _ulsLoadCombinations)
                return;

            if (_ulsLoadCombinations != null)
                ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _ulsLoadCombinations = value;

            ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<LoadCombinations.SLSLoadCombination> SLSLoadCombinations
    {
        get
        {
            if (_slsLoadCombinations == null)
                throw new NullReferenceException($"{nameof(SLSLoadCombinations)} is not instantiated");
            return _slsLoadCombinations;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            if (value == _slsLoadCombinations)
                return;

            if (_slsLoadCombinations != null)
                SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _slsLoadCombinations = value;

            SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public PropertyChangedCollection<LoadCombinations.LoadCombination> FireLoadCombinations
    {
        get
        {
            if (_fireLoadCombinations == null)
                throw new NullReferenceException($"{nameof(FireLoadCombinations)} is not instantiated");
            return _fireLoadCombinations;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            if (value == _fireLoadCombinations)
                return;

            if (_fireLoadCombinations != null)
                FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _fireLoadCombinations = value;

            FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public Supports.SupportCollection Supports
    {
        get
        {
            if (_supports == null)
                throw new NullReferenceException($"{nameof(Supports)} is not instantiated");

            return _supports;
        }
        set
        {
            ArgumentNullException.ThrowIfNull(value);

            // Same pattern as LoadCases, but a change here raises only PropertiesChangedEvent.
            if (value == _supports)
                return;

            if (_supports != null)
                Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _supports = value;

            Supports.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public ColumnProperties.ColumnProperties ColumnProperties
    {
        get
        {
            if (_beamProperties == null)
                throw new NullReferenceException($"{nameof(ColumnProperties)} is not instantiated");

            return _beamProperties;
        }
        set
        {
            // Unlike the collection setters above, this setter has no separate
            // ArgumentNullException.ThrowIfNull guard. The null check is the `?? throw` on the
            // assignment below.
            if (value == _beamProperties)
                return;

            if (_beamProperties != null)
                ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));

            ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public Settings.DesignSettings DesignSettings
    {
        get
        {
            if (_designSettings == null)
                throw new NullReferenceException($"{nameof(DesignSettings)} is not instantiated");

            return _designSettings;
        }
        set
        {
            if (value == _designSettings)
                return;

            if (_designSettings != null)
                DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));

            DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public Settings.BucklingSettings BucklingSettings
    {
        get
        {
            if (_bucklingSettings == null)
                throw new NullReferenceException($"{nameof(BucklingSettings)} is not instantiated");

            return _bucklingSettings;
        }
        set
        {
            if (value == _bucklingSettings)
                return;
            if (_bucklingSettings != null)
                BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));

            BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public Settings.DocumentationSettings DocumentationSettings
    {
        get
        {
            if (_documentationSettings == null)
                throw new NullReferenceException($"{nameof(DocumentationSettings)} is not instantiated");

            return _documentationSettings;
        }
        set
        {
            if (value == _documentationSettings)
                return;
            if (_documentationSettings != null)
                DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

            DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    public Settings.FireSettings FireSettings
    {
        get
        {
            if (_fireSettings == null)
                throw new NullReferenceException($"{nameof(FireSettings)} is not instantiated");

            return _fireSettings;
        }
        set
        {
            if (value == _fireSettings)
                return;

            if (_fireSettings != null)
                FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

            _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

            FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }



    /// <summary>
    /// Returns a new list in ULS, SLS, then fire order; it is a snapshot, so later additions to the
    /// model's collections do not appear in it. SLSLoadCombination entries are returned as their
    /// LoadCombination base type.
    /// </summary>
    public IReadOnlyList<LoadCombinations.LoadCombination> GetAllLoadCombinations()
    {
        List<LoadCombinations.LoadCombination> list = new();

        list.AddRange(ULSLoadCombinations);
        list.AddRange(SLSLoadCombinations);
        list.AddRange(FireLoadCombinations);

        return list.AsReadOnly();
    }

    /// <summary>
    /// Collects the maximum support location plus every point-load location and both ends of every
    /// distributed load, then takes the largest. Example: supports reaching 6.0, a point load at
    /// 2.5 and a distributed load from 1.0 to 8.0 give 8.0. NormalPointLoads are not considered.
    /// With no supports and no loads the result is 0.0.
    /// </summary>
    public double GetMaxLocation()
    {
        List<double> values = new();

        // Supports.GetMaxLocation is only called when at least one support exists, so an empty
        // support collection is never asked for its extent.
        if (Supports.Any())
            values.Add(Supports.GetMaxLocation());
        foreach (var lc in LoadCases)
        {
            values.AddRange(lc.PointLoads.Select(item2 => item2.Location));
            values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
            values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
        }

        return values.Any() ? values.Max() : default;
    }
    /// <summary>
    /// Mirror of GetMaxLocation using each minimum. Example: supports starting at 0.0 and a
    /// distributed load from 1.0 to 8.0 give 0.0. With nothing to measure the result is also 0.0,
    /// which cannot be told apart from a real minimum at zero.
    /// </summary>
    public double GetMinLocation()
    {
        List<double> values = new();

        if (Supports.Any())
            values.Add(Supports.GetMinLocation());

        foreach (var lc in LoadCases)
        {
            values.AddRange(lc.PointLoads.Select(item2 => item2.Location));
            values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
            values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
        }

        return values.Any() ? values.Min() : default;
    }

    /// <summary>
    /// Concatenates point loads in load-case order without removing duplicates. The read-only
    /// wrapper guards only the new list, not the loads themselves.
    /// </summary>
    public IReadOnlyList<Loads.PointLoad> GetPointLoads()
    {
        List<Loads.PointLoad> values = new();
        foreach (var lc in LoadCases)
        {
            values.AddRange(lc.PointLoads);
        }

        return values.AsReadOnly();
    }

    /// <summary>
    /// Same flattening as GetPointLoads, over each load case's NormalPointLoads.
    /// </summary>
    public IReadOnlyList<Loads.NormalPointLoad> GetNormalPointLoads()
    {
        List<Loads.NormalPointLoad> values = new();
        foreach (var lc in LoadCases)
        {
            values.AddRange(lc.NormalPointLoads);
        }

        return values.AsReadOnly();
    }

    /// <summary>
    /// Same flattening as GetPointLoads, over each load case's DistributedLoads.
    /// </summary>
    public IReadOnlyList<Loads.DistributedLoad> GetDistributedLoads()
    {
        List<Loads.DistributedLoad> values = new();
        foreach (var lc in LoadCases)
        {
            values.AddRange(lc.DistributedLoads);
        }

        return values.AsReadOnly();
    }

    /// <summary>
    /// Merges the template into this model; nothing that already exists here is removed. The two
    /// settings objects are assigned by reference, so afterwards both models hold, and subscribe
    /// to, the same DesignSettings and FireSettings instances, and a change through one model shows
    /// in the other.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {
        DesignSettings = Model.DesignSettings;
        FireSettings = Model.FireSettings;
        //Set load cases
        foreach (var lc in Model.LoadCases)
        {
            // A template load case updates the same-named case here (for example "dead" matches
            // "Dead") or is appended as a new case. Only the four properties below are copied, not
            // the loads, and Name is reassigned so the casing follows the template.
            var existingLc = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

            if (existingLc == null)
            {
                existingLc = new Loads.LoadCase();
                LoadCases.Add(existingLc);
            }
            existingLc.IncludeSelfWeight = lc.IncludeSelfWeight;
            existingLc.Name = lc.Name;
            existingLc.Duration = lc.Duration;
            existingLc.Psi2 = lc.Psi2;
        }
        //Set ULS Combinations
        foreach (var lc in Model.ULSLoadCombinations)
        {
            // ULS combinations merge by name like load cases; only Name and the factor entries are
            // copied.
            var existingLc = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

            if (existingLc == null)
            {
                existingLc = new LoadCombinations.LoadCombination();
                ULSLoadCombinations.Add(existingLc);
            }
            existingLc.Name = lc.Name;

            foreach (var lcf in lc.LoadCasesAndFactors)
            {
                // Finds this model's load case that has the factor's load-case name. First throws
                // if no such case exists; because the loop above added every template load case,
                // this holds whenever the template's combinations refer to its own load cases.
                var lcf2 = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                // Factor entries are matched by reference to this model's load case, not to the
                // template's, so a repeated merge updates the factor instead of adding a second
                // entry. Entries here with no counterpart in the template are kept.
                var existinglcf2 = existingLc.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == lcf2);

                if (existinglcf2 == null)
                {
                    existinglcf2 = new LoadCombinations.LoadCaseAndFactor();
                    existingLc.LoadCasesAndFactors.Add(existinglcf2);
                }
                // LoadCase is assigned even on a matched entry, which also fills it in on a newly
                // created entry.
                existinglcf2.LoadCase = lcf2;
                existinglcf2.Factor = lcf.Factor;
            }
        }
        //Set SLS Combinations
        foreach (var lc in Model.SLSLoadCombinations)
        {
            // SLS combinations merge the same way, and additionally copy their check flags and
            // limits.
            var existingLc = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

            if (existingLc == null)
            {
                existingLc = new LoadCombinations.SLSLoadCombination();
                SLSLoadCombinations.Add(existingLc);
            }

            existingLc.Name = lc.Name;
            existingLc.DeflectionCheck = lc.DeflectionCheck;
            existingLc.DeflectionLimit = lc.DeflectionLimit;
            existingLc.Psi2 = lc.Psi2;
            existingLc.CrackWidthCheck = lc.CrackWidthCheck;
            existingLc.CrackWidthLimit = lc.CrackWidthLimit;
            existingLc.RelativeStressLimit = lc.RelativeStressLimit;
            existingLc.RelativeStressCheck = lc.RelativeStressCheck;
            existingLc.FinalDeflectionCheck = lc.FinalDeflectionCheck;

            // Same factor merge as for ULS combinations.
            foreach (var lcf in lc.LoadCasesAndFactors)
            {
                var lcf2 = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                var existinglcf2 = existingLc.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == lcf2);

                if (existinglcf2 == null)
                {
                    existinglcf2 = new LoadCombinations.LoadCaseAndFactor();
                    existingLc.LoadCasesAndFactors.Add(existinglcf2);
                }
                existinglcf2.LoadCase = lcf2;
                existinglcf2.Factor = lcf.Factor;
            }
        }

        //Set Fire Combinations
        foreach (var lc in Model.FireLoadCombinations)
        {
            // Fire combinations merge exactly as ULS combinations do.
            var existingLc = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
            if (existingLc == null)
            {
                existingLc = new LoadCombinations.LoadCombination();
                FireLoadCombinations.Add(existingLc);
            }
            existingLc.Name = lc.Name;
            foreach (var lcf in lc.LoadCasesAndFactors)
            {
                var lcf2 = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                var existinglcf2 = existingLc.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == lcf2);

                if (existinglcf2 == null)
                {
                    existinglcf2 = new LoadCombinations.LoadCaseAndFactor();
                    existingLc.LoadCasesAndFactors.Add(existinglcf2);
                }
                existinglcf2.LoadCase = lcf2;
                existinglcf2.Factor = lcf.Factor;
            }
        }
    }

    /// <summary>
    /// Forwards a child's notification unchanged, so the sender stays the child that changed.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
    /// <summary>
    /// Load-case changes raise the general event with the child as sender, then
    /// LoadCasesChangedEvent with this model as sender.
    /// </summary>
    private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
        LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
