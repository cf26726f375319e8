/*
 * Holds one beam model: its load cases, supports, ULS, SLS and fire load combinations, beam
 * properties and several settings objects. Every child change is funnelled into the model's single
 * PropertiesChangedEvent. Each property setter follows the same order: reject null, ignore
 * reassignment of the same instance, detach the handler from the old child, attach it to the new
 * one, then raise the event. Load-case changes also raise LoadCasesChangedEvent. The query methods
 * flatten loads and combinations across all load cases. LoadTemplate merges another model's
 * settings, load cases and combinations into this one, matching by case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.BeamProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Supports;
using DaldaVo.DataModels.Internals;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models
{
    /// <summary>
    /// Version is fixed at 1 for every instance because the property has no setter.
    /// </summary>
    internal class DaldaVoModel : ISavbleDaldaVoModel
    {
        public int Version { get; } = 1;

        /// <summary>
        /// Every assignment here goes through a property setter, so each default child is already
        /// wired to the model's change handlers when construction ends. The design code is passed
        /// only to DesignSettings, and the beam starts out as steel.
        /// </summary>
        public DaldaVoModel(DesignCode designCode)
        {
            LoadCases = new();
            Supports = new();
            ULSLoadCombinations = new();
            SLSLoadCombinations = new();
            FireLoadCombinations = new();
            DesignSettings = new(designCode);
            FireSettings = new();
            BeamProperties = new SteelBeamProperties();
            BucklingSettings = new();
            DocumentationSettings = new();
        }

        /// <summary>
        /// The parameterless constructor lets System.Text.Json build a Eurocode default first. The
        /// deserializer then assigns the stored children through the setters, which move the
        /// handlers from the defaults to the deserialized objects.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode) { }

        /// <summary>
        /// Raised for any change to the model or its children. Forwarded child events keep the
        /// child as sender, while replacing a whole child reports the model as sender.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised only when the load-case collection is replaced or reports a change of its own.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;

        private LoadCaseCollection _loadCases;
        public LoadCaseCollection LoadCases
        {
            get { return _loadCases; }
            set
            {
                // The null check comes before the reference comparison, so a null value throws
                // even while the current collection is null.
                if (value == null)
                    throw new ArgumentNullException(nameof(LoadCases));

                // Assigning the instance that is already held does nothing and raises no events.
                if (!ReferenceEquals(value, _loadCases))
                {
                    // The field is null only during the constructor's first assignment, so there
                    // is no old handler to detach then.
                    if (LoadCases != null)
                        LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
                    _loadCases = value;
                    // The collection gets the load-case handler rather than the shared one, so
                    // edits inside load cases also raise LoadCasesChangedEvent.
                    LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                    // Subscribers see LoadCasesChangedEvent before the general
                    // PropertiesChangedEvent.
                    LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
        /// <summary>
        /// Uses the same replace-and-rewire pattern as LoadCases, but only PropertiesChangedEvent
        /// is raised.
        /// </summary>
        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get => _ulsLoadCombinations;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(ULSLoadCombinations));
                }

                if (!ReferenceEquals(value, _ulsLoadCombinations))
                {
                    if (ULSLoadCombinations != null)
                        ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _ulsLoadCombinations = value;
                    ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
        /// <summary>
        /// SLS combinations are their own element type, but they still appear in
        /// GetAllLoadCombinations, which accepts only LoadCombination items.
        /// </summary>
        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get => _slsLoadCombinations;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(SLSLoadCombinations));
                }

                if (!ReferenceEquals(value, _slsLoadCombinations))
                {
                    if (SLSLoadCombinations != null)
                        SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _slsLoadCombinations = value;
                    SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;
        /// <summary>
        /// Fire load combinations
        /// </summary>
        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get => _fireLoadCombinations;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(FireLoadCombinations));
                }

                if (!ReferenceEquals(value, _fireLoadCombinations))
                {
                    if (FireLoadCombinations != null)
                        FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _fireLoadCombinations = value;
                    FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private SupportCollection _supports;
        public SupportCollection Supports
        {
            get => _supports;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(Supports));
                }

                if (!ReferenceEquals(value, _supports))
                {
                    if (Supports != null)
                        Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _supports = value;
                    Supports.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private BeamProperties.BeamProperties _beamProperties;
        /// <summary>
        /// The property holds the abstract beam-properties type. The constructor fills it with a
        /// steel instance, and any other subclass can replace it through this setter.
        /// </summary>
        public BeamProperties.BeamProperties BeamProperties
        {
            get => _beamProperties;
            set
            {
                if (!ReferenceEquals(value, BeamProperties))
                {
                    if (BeamProperties != null)
                        BeamProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    // The throw expression rejects null at the moment of assignment, after the old
                    // handler has already been detached.
                    _beamProperties = value ?? throw new ArgumentNullException(nameof(BeamProperties));
                    BeamProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private DesignSettings _designSettings;
        public DesignSettings DesignSettings
        {
            get => _designSettings;
            set
            {
                if (!ReferenceEquals(value, DesignSettings))
                {
                    if (DesignSettings != null)
                        DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));
                    DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private BucklingSettings _bucklingSettings;
        public BucklingSettings BucklingSettings
        {
            get => _bucklingSettings;
            set
            {
                if (!ReferenceEquals(value, BucklingSettings))
                {
                    if (BucklingSettings != null)
                        BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));
                    BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private DocumentationSettings _documentationSettings;
        /// <summary>
        /// Documentation settings
        /// </summary>
        public DocumentationSettings DocumentationSettings
        {
            get => _documentationSettings;
            set
            {
                if (!ReferenceEquals(value, DocumentationSettings))
                {
                    if (DocumentationSettings != null)
                        DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));
                    DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        private FireSettings _fireSettings;
        public FireSettings FireSettings
        {
            get => _fireSettings;
            set
            {
                if (!ReferenceEquals(value, FireSettings))
                {
                    if (FireSettings != null)
                        FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                    _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));
                    FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets a list of all load cominations (ULS, SLS and fire)
        /// </summary>
        /// <returns>A readonly list of all load cominations (ULS, SLS and fire)</returns>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            // Builds a new snapshot list on each call, in ULS, then SLS, then fire order.
            // Combinations added to the collections afterwards do not appear in a list returned
            // earlier.
            List<LoadCombination> lcList = new List<LoadCombination>();
            lcList.AddRange(ULSLoadCombinations);
            lcList.AddRange(SLSLoadCombinations);
            lcList.AddRange(FireLoadCombinations);
            return lcList.AsReadOnly();
        }

        /// <summary>
        /// Gets the maximum location of all elements in the model.
        /// </summary>
        public double GetMaxLocation()
        {
            // Collects candidate positions from the supports' extreme and from every load in every
            // load case. Point loads give their location, and distributed loads give both their
            // start and end. Load combinations are not consulted. Example: supports spanning 0 to
            // 6, a point load at 7.5 and a distributed load from 2 to 4 give 7.5.
            List<double> values = new List<double>();
            // The support collection is asked for its maximum only when it holds at least one
            // support.
            if (Supports.Any())
                values.Add(Supports.GetMaxLocation());
            foreach (var lc in LoadCases)
            {
                values.AddRange(lc.PointLoads.Select(item2 => item2.Location));
                values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
                values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
            }
            // With no supports and no loads the result is 0, because Max on an empty list would
            // throw.
            if (values.Any())
                return values.Max();
            else
                return 0;
        }


        /// <summary>
        /// Gets the minimum location of all elements in the model.
        /// </summary>
        public double GetMinLocation()
        {
            // Mirrors GetMaxLocation with the minimum. Example: supports from 0 to 6 and a
            // distributed load from -1 to 2 give -1. An empty model reports 0 from both methods.
            List<double> values = new List<double>();
            if (Supports.Any())
                values.Add(Supports.GetMinLocation());
            foreach (var lc in LoadCases)
            {
                values.AddRange(lc.PointLoads.Select(item2 => item2.Location));
                values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.Start));
                values.AddRange(lc.DistributedLoads.Select(item2 => item2.Location.End));
            }
            if (values.Any())
                return values.Min();
            else
                return 0;
        }

        /// <summary>
        /// Gets all point loads from all load cases.
        /// </summary>
        /// <returns>A readonly list of point loads</returns>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            // Point loads are returned grouped by load case, in load-case order and then in each
            // case's own order.
            List<PointLoad> plList = new List<PointLoad>();
            foreach (var lc in LoadCases)
            {
                plList.AddRange(lc.PointLoads);
            }
            return plList.AsReadOnly();
        }

        /// <summary>
        /// Gets all distributed loads from all load cases.
        /// </summary>
        /// <returns>A readonly list of distributed loads</returns>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            // Distributed loads are gathered in the same load-case order as GetPointLoads.
            List<DistributedLoad> dlList = new List<DistributedLoad>();
            foreach (var lc in LoadCases)
            {
                dlList.AddRange(lc.DistributedLoads);
            }
            return dlList.AsReadOnly();
        }

        /// <summary>
        /// Fills the data from the TemplateModel to the TargetModel
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // The template's settings objects are assigned directly, so afterwards both models
            // hold the same instances. Through the setters, this model's handlers now listen to
            // those shared objects.
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;
            // Load cases are matched by name, ignoring case. Missing ones are created and
            // appended, and cases that exist only in this model are kept. Only IncludeSelfWeight
            // and Name are copied, not the loads.
            foreach (var lc in Model.LoadCases)
            {
                var LoadCase = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (LoadCase == null)
                {
                    LoadCase = new();
                    LoadCases.Add(LoadCase);
                }

                LoadCase.IncludeSelfWeight = lc.IncludeSelfWeight;
                // The name is rewritten to the template's spelling, so an existing "dead" becomes
                // "Dead" if that is how the template spells it.
                LoadCase.Name = lc.Name;
            }
            // ULS combinations are merged by case-insensitive name in the same way. Combinations
            // found only in this model survive untouched.
            foreach (var lc in Model.ULSLoadCombinations)
            {
                var LoadCombination = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (LoadCombination == null)
                {
                    LoadCombination = new();
                    ULSLoadCombinations.Add(LoadCombination);
                }
                LoadCombination.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    // First throws if no load case has that name. The load-case loop above has
                    // already added every template load case, so the lookup succeeds whenever the
                    // template combination refers to one of the template's own load cases.
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    // Factor entries are matched by the resolved load case, so an existing entry
                    // is overwritten rather than duplicated. Example: with Dead×1.0 and Wind×1.5
                    // here and Dead×1.35 in the template, the result is Dead×1.35 and Wind×1.5.
                    var existingLCF = LoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        LoadCombination.LoadCasesAndFactors.Add(existingLCF);
                    }
                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            foreach (var lc in Model.SLSLoadCombinations)
            {
                // SLS combinations follow the ULS merge but also copy the deflection check flag
                // and limit. The explicit type is needed because the collection holds SLS
                // combinations.
                var LoadCombination = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (LoadCombination == null)
                {
                    LoadCombination = new SLSLoadCombination();
                    SLSLoadCombinations.Add(LoadCombination);
                }
                LoadCombination.Name = lc.Name;
                LoadCombination.DeflectionCheck = lc.DeflectionCheck;
                LoadCombination.DeflectionLimit = lc.DeflectionLimit;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var existingLCF = LoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        LoadCombination.LoadCasesAndFactors.Add(existingLCF);
                    }
                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            // Fire combinations follow the same merge as ULS: match by name, create if missing,
            // then update or add the factor entries.
            foreach (var lc in Model.FireLoadCombinations)
            {
                var LoadCombination = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (LoadCombination == null)
                {
                    LoadCombination = new();
                    FireLoadCombinations.Add(LoadCombination);
                }
                LoadCombination.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var existingLCF = LoadCombination.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF == null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        LoadCombination.LoadCasesAndFactors.Add(existingLCF);
                    }
                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }
        }

        /// <summary>
        /// The child's own sender is passed on rather than the model, so subscribers can tell which
        /// object changed.
        /// </summary>
        private void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// A load-case edit is reported twice: first as a general property change from the child,
        /// then as a load-case change from the model.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

    }
}
