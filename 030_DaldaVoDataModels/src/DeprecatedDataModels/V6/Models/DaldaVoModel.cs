/*
 * Holds one structural model's load cases, supports, ULS/SLS/fire load combinations and its
 * settings objects, and republishes their change notifications through its own two events. Every
 * property setter moves the forwarding handler from the old object to the new one and then raises
 * PropertiesChangedEvent. The query methods flatten loads across all load cases or scan their
 * positions for the extreme coordinate. LoadTemplate merges another model's settings, load cases
 * and combinations into this one, matching entries by name without regard to case.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Supports;
using DaldaVo.DataModels.Internals;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Loads.LoadCase;

#pragma warning disable CA1416 // Validate platform compatibility
/// <summary>
/// Every sub-object is reached through a property whose setter keeps event forwarding wired, so
/// assign through the properties rather than the backing fields.
/// </summary>
internal class DaldaVoModel : ISavbleDaldaVoModel
{
    /// <summary>
    /// Fixed at 6; the property has no setter, so any value assigned elsewhere cannot replace it.
    /// </summary>
    public int Version { get; } = 6;
    #region Constructors
    /// <summary>
    /// Each member is assigned through its setter, so the forwarding handlers are attached here. No
    /// one can have subscribed yet, so the PropertiesChangedEvent raises inside the setters reach
    /// nobody.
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
    /// Marked for System.Text.Json and defaults to Eurocode. Properties assigned afterwards go
    /// through the same setters, so handlers move to the deserialized objects.
    /// </summary>
    [JsonConstructor]
    public DaldaVoModel() : this(DesignCode.Eurocode) { }
    #endregion

    #region Events
    /// <summary>
    /// Raised when any member is replaced, with this model as sender, or forwarded from a member's
    /// own event, keeping that member as sender.
    /// </summary>
    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    /// <summary>
    /// Raised only when LoadCases is replaced or the load case collection reports a change, and
    /// always with this model as sender.
    /// </summary>
    public event EventHandler<EventArgs>? LoadCasesChangedEvent;
    #endregion

    private LoadCaseCollection? _loadCases;
    public LoadCaseCollection LoadCases
    {
        // Throws rather than returning null. The constructors assign every backing field, and no
        // setter stores null.
        get => _loadCases ?? throw new NullReferenceException($"{nameof(LoadCases)} is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(LoadCases));
            // Reassigning the same instance returns early, so the handler is not attached twice
            // and no change is reported.
            if (ReferenceEquals(value, _loadCases)) return;

            // Detaching first stops a replaced collection from still forwarding changes into this
            // model.
            if (_loadCases != null) LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
            _loadCases = value;
            // Unlike the other members, load cases use their own handler so that edits inside them
            // also raise LoadCasesChangedEvent.
            LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

            // LoadCasesChangedEvent is raised before PropertiesChangedEvent.
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private PropertyChangedCollection<LoadCombination>? _ulsLoadCombinations;
    public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
    {
        get => _ulsLoadCombinations ?? throw new NullReferenceException($"{nameof(ULSLoadCombinations)} is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(ULSLoadCombinations));
            if (ReferenceEquals(value, _ulsLoadCombinations)) return;

            // Same swap pattern as LoadCases, but only the general change event is raised and
            // forwarded.
            if (_ulsLoadCombinations != null) ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _ulsLoadCombinations = value;
            ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private PropertyChangedCollection<SLSLoadCombination>? _slsLoadCombinations;
    public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
    {
        get => _slsLoadCombinations ?? throw new NullReferenceException($"{nameof(SLSLoadCombinations)} is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(SLSLoadCombinations));
            if (ReferenceEquals(value, _slsLoadCombinations)) return;

            if (_slsLoadCombinations != null) SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _slsLoadCombinations = value;
            SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private PropertyChangedCollection<LoadCombination>? _fireLoadCombinations;
    public PropertyChangedCollection<LoadCombination> FireLoadCombinations
    {
        get => _fireLoadCombinations ?? throw new NullReferenceException($"{nameof(FireLoadCombinations)} is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(FireLoadCombinations));
            if (ReferenceEquals(value, _fireLoadCombinations)) return;

            if (_fireLoadCombinations != null) FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _fireLoadCombinations = value;
            FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private SupportCollection? _supports;
    public SupportCollection Supports
    {
        get => _supports ?? throw new NullReferenceException($"{nameof(Supports)} is not instantiated");
        set
        {
            ArgumentNullException.ThrowIfNull(value, nameof(Supports));
            if (ReferenceEquals(value, _supports)) return;

            if (_supports != null) Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _supports = value;
            Supports.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private ColumnProperties.ColumnProperties? _beamProperties;
    public ColumnProperties.ColumnProperties ColumnProperties
    {
        get => _beamProperties ?? throw new NullReferenceException($"{nameof(ColumnProperties)} is not instantiated");
        set
        {
            // The same-reference check comes before the null check. A null value is rejected only
            // when it is assigned two lines below.
            if (ReferenceEquals(value, _beamProperties)) return;

            if (_beamProperties != null) ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
            // Removing the handler from the incoming object first keeps it from being attached
            // twice if it was already subscribed. Removing a handler that is not attached does
            // nothing.
            if (value != null) value.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));
            ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private DesignSettings? _designSettings;
    public DesignSettings DesignSettings
    {
        get => _designSettings ?? throw new NullReferenceException($"{nameof(DesignSettings)} is not instantiated");
        set
        {
            if (ReferenceEquals(value, _designSettings)) return;

            if (_designSettings != null) DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
            // Null is rejected during the assignment, after the old object has already been
            // detached.
            _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));
            DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private BucklingSettings? _bucklingSettings;
    public BucklingSettings BucklingSettings
    {
        get => _bucklingSettings ?? throw new NullReferenceException($"{nameof(BucklingSettings)} is not instantiated");
        set
        {
            if (ReferenceEquals(value, _bucklingSettings)) return;

            if (_bucklingSettings != null) BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));
            BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private DocumentationSettings? _documentationSettings;
    public DocumentationSettings DocumentationSettings
    {
        get => _documentationSettings ?? throw new NullReferenceException($"{nameof(DocumentationSettings)} is not instantiated");
        set
        {
            if (ReferenceEquals(value, _documentationSettings)) return;

            if (_documentationSettings != null) DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));
            DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    private FireSettings? _fireSettings;
    public FireSettings FireSettings
    {
        get => _fireSettings ?? throw new NullReferenceException($"{nameof(FireSettings)} is not instantiated");
        set
        {
            if (ReferenceEquals(value, _fireSettings)) return;

            if (_fireSettings != null) FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
            _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));
            FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    #region Methods
    /// <summary>
    /// Builds a new list with the ULS, SLS and fire combinations, in that order. It is a snapshot,
    /// so later edits to the collections do not appear in it. AddRange accepts the SLS collection
    /// because SLSLoadCombination converts by reference to LoadCombination.
    /// </summary>
    public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
    {
        List<LoadCombination> output = new();
        output.AddRange(ULSLoadCombinations);
        output.AddRange(SLSLoadCombinations);
        output.AddRange(FireLoadCombinations);
        return output.AsReadOnly();
    }

    /// <summary>
    /// Collects the largest support position and every point load location and distributed load
    /// start and end, then takes the maximum. For example, supports at 0 and 6, a point load at 2.5
    /// and a distributed load from 1 to 7 give 7. Normal point loads are not considered.
    /// </summary>
    public double GetMaxLocation()
    {
        List<double> output = new();
        // The support extreme is added only when supports exist.
        if (Supports.Any()) output.Add(Supports.GetMaxLocation());
        foreach (LoadCase lc in LoadCases)
        {
            output.AddRange(lc.PointLoads.Select(item => item.Location));
            output.AddRange(lc.DistributedLoads.Select(item => item.Location.Start));
            output.AddRange(lc.DistributedLoads.Select(item => item.Location.End));
        }

        // With no supports and no loads the result is 0.
        return (output.Any()) ? output.Max() : 0;
    }

    /// <summary>
    /// Mirrors GetMaxLocation with the minimum. There is no floor at zero: with no supports and a
    /// single point load at 3, the result is 3. Only an entirely empty model gives 0.
    /// </summary>
    public double GetMinLocation()
    {
        List<double> output = new();
        if (Supports.Any()) output.Add(Supports.GetMinLocation());
        foreach (LoadCase lc in LoadCases)
        {
            output.AddRange(lc.PointLoads.Select(item => item.Location));
            output.AddRange(lc.DistributedLoads.Select(item => item.Location.Start));
            output.AddRange(lc.DistributedLoads.Select(item => item.Location.End));
        }

        return (output.Any()) ? output.Min() : 0;
    }

    /// <summary>
    /// Concatenates each load case's point loads in load case order into a new read-only snapshot.
    /// The two methods below do the same for normal point loads and distributed loads.
    /// </summary>
    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        List<PointLoad> output = new();
        foreach (LoadCase lc in LoadCases)
        {
            output.AddRange(lc.PointLoads);
        }
        return output.AsReadOnly();
    }

    public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
    {
        List<NormalPointLoad> output = new();
        foreach (LoadCase lc in LoadCases)
        {
            output.AddRange(lc.NormalPointLoads);
        }
        return output.AsReadOnly();
    }

    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        List<DistributedLoad> output = new();
        foreach (LoadCase lc in LoadCases)
        {
            output.AddRange(lc.DistributedLoads);
        }
        return output.AsReadOnly();
    }

    /// <summary>
    /// Load cases are merged before the combinations because the combination factors look up load
    /// cases in this model by name. Design and fire settings are assigned by reference, so
    /// afterwards both models share those same objects.
    /// </summary>
    public void LoadTemplate(DaldaVoModel Model)
    {
        DesignSettings = Model.DesignSettings;
        FireSettings = Model.FireSettings;

        foreach (LoadCase lc in Model.LoadCases)
        {
            // Matching ignores case. Load cases here that are absent from the template are kept,
            // and an unmatched template case becomes a new one.
            LoadCase? output = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
            if (output == null)
            {
                output = new LoadCase();
                LoadCases.Add(output);
            }

            // Only these four properties are copied. The point and distributed loads of an
            // existing or new case are not taken from the template.
            output.IncludeSelfWeight = lc.IncludeSelfWeight;
            // Overwriting the name adopts the template's casing, for example "dead" becomes
            // "Dead".
            output.Name = lc.Name;
            output.Duration = lc.Duration;
            output.Psi2 = lc.Psi2;
        }


        foreach (LoadCombination lc in Model.ULSLoadCombinations)
        {
            // An existing combination with the same name is updated in place. Otherwise a new one
            // is appended.
            LoadCombination? output = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
            if (output == null)
            {
                output = new LoadCombination();
                ULSLoadCombinations.Add(output);
            }
            output.Name = lc.Name;

            foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
            {
                // First throws InvalidOperationException if no load case here has the name. The
                // load case merge above guarantees a match only when the factor refers to a case
                // listed in the template's LoadCases.
                LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                // Matching is by reference to this model's load case object, so at most one factor
                // entry per case is updated. Factors here for cases the template does not list are
                // kept. Example: template "ULS1" with G×1.35 merged into "uls1" with G×1.2 and
                // Q×1.5 gives "ULS1" with G×1.35 and Q×1.5.
                LoadCaseAndFactor? c = output.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                if (c == null)
                {
                    c = new LoadCaseAndFactor();
                    output.LoadCasesAndFactors.Add(c);
                }
                c.LoadCase = loadCase;
                c.Factor = lcf.Factor;
            }
        }

        foreach (SLSLoadCombination lc in Model.SLSLoadCombinations)
        {
            SLSLoadCombination? output = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
            if (output == null)
            {
                output = new SLSLoadCombination();
                SLSLoadCombinations.Add(output);
            }
            output.Name = lc.Name;

            // SLS combinations also take every check flag, limit and Psi2 from the template before
            // their factors are merged the same way as for ULS.
            output.DeflectionCheck = lc.DeflectionCheck;
            output.DeflectionLimit = lc.DeflectionLimit;
            output.Psi2 = lc.Psi2;
            output.CrackWidthCheck = lc.CrackWidthCheck;
            output.CrackWidthLimit = lc.CrackWidthLimit;
            output.RelativeStressLimit = lc.RelativeStressLimit;
            output.RelativeStressCheck = lc.RelativeStressCheck;
            output.FinalDeflectionCheck = lc.FinalDeflectionCheck;

            foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
            {
                LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                LoadCaseAndFactor? c = output.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                if (c == null)
                {
                    c = new LoadCaseAndFactor();
                    output.LoadCasesAndFactors.Add(c);
                }
                c.LoadCase = loadCase;
                c.Factor = lcf.Factor;
            }
        }

        // Fire combinations follow the ULS procedure exactly, against the fire collection.
        foreach (LoadCombination lc in Model.FireLoadCombinations)
        {
            LoadCombination? output = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
            if (output == null)
            {
                output = new LoadCombination();
                FireLoadCombinations.Add(output);
            }
            output.Name = lc.Name;

            foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
            {
                LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                LoadCaseAndFactor? c = output.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                if (c == null)
                {
                    c = new LoadCaseAndFactor();
                    output.LoadCasesAndFactors.Add(c);
                }
                c.LoadCase = loadCase;
                c.Factor = lcf.Factor;
            }
        }
    }
    #endregion

    #region Events Methods
    /// <summary>
    /// Forwards a member's change with that member as sender, so subscribers can tell which object
    /// changed.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e) { PropertiesChangedEvent?.Invoke(sender, e); }
    /// <summary>
    /// A change inside the load cases raises the general event with the original sender first, then
    /// LoadCasesChangedEvent with this model as sender.
    /// </summary>
    private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
        LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
