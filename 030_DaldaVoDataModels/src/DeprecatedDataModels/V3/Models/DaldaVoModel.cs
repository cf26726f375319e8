/*
 * Holds the version-3 column design data: load cases, three groups of load combinations, supports,
 * column properties and four settings objects. Each child sits in a backing field behind a
 * property whose getter throws if the field is unset. Each setter swaps the old child's
 * PropertiesChangedEvent subscription for the new one and raises the model's own
 * PropertiesChangedEvent, so an edit anywhere below surfaces as one event here; load case edits
 * also raise LoadCasesChangedEvent. The query methods flatten loads across all load cases or find
 * positional extents, and LoadTemplate merges settings, case names and combination factors from
 * another model, matching by name without regard to case.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads;
using System.Collections.Generic;
using System;
using System.Linq;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Enums;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Supports;
using DaldaVo.DataModels.Internals;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Loads.LoadCase;
    /// <summary>
    /// Every child object is wired up through its property setter, including in the constructor, so
    /// event forwarding is in place from the moment an instance exists.
    /// </summary>
    internal class DaldaVoModel : ISavbleDaldaVoModel
    {


        /// <summary>
        /// There is no setter, so every instance reports 3 regardless of what is read back.
        /// </summary>
        public int Version { get; } = 3;

        /// <summary>
        /// Assigns through the property setters rather than the fields, so each default child is
        /// subscribed; no one can have subscribed to this model's events yet, so the change events
        /// raised here reach no handlers.
        /// </summary>
        public DaldaVoModel(DesignCode designCode)
        {
            LoadCases = new LoadCaseCollection();
            Supports = new SupportCollection();
            ULSLoadCombinations = new PropertyChangedCollection<LoadCombination>();
            SLSLoadCombinations = new PropertyChangedCollection<SLSLoadCombination>();
            FireLoadCombinations = new PropertyChangedCollection<LoadCombination>();
            // Only DesignSettings depends on the design code; the other children are created with
            // their own defaults, and ColumnProperties starts as the steel variant.
            DesignSettings = new DesignSettings(designCode);
            FireSettings = new FireSettings();
            // Assigned through the ColumnProperties property setter, so the default steel instance
            // is subscribed like every other child.
            ColumnProperties = new SteelColumnProperties();
            BucklingSettings = new BucklingSettings();
            DocumentationSettings = new DocumentationSettings();
        }
        /// <summary>
        /// Used when deserializing JSON: defaults to Eurocode, and any child read from JSON that is
        /// assigned through its setter replaces the default and moves the subscription to the new
        /// object.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode)
        {
            
        }
        #region Events
        /// <summary>
        /// Raised by every property setter on replacement and forwarded from every child; the
        /// sender is the child that changed when forwarded, or this model when a child is replaced.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised only for the load case collection, both when it is replaced and when it reports a
        /// change, always with this model as sender.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;
        #endregion

        #region Properties
        #region Loads
        /// <summary>
        /// Nullable only for the compiler's sake; both constructors set it, so the throwing getter
        /// guards against a model built some other way.
        /// </summary>
        private LoadCaseCollection? _loadCases;
        public LoadCaseCollection LoadCases
        {
            get
            {
                if (_loadCases == null) throw new NullReferenceException("LoadCases is not instantiated");
                return _loadCases;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(LoadCases));
                // Re-assigning the same collection returns without raising events; without this
                // check the handler would be removed and re-added, but both change events would
                // still fire.
                if (ReferenceEquals(value, _loadCases)) return;
                // Detaching from the old collection first means its later edits no longer raise
                // events on this model.
                if (_loadCases != null) LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
                _loadCases = value;
                // Load cases use their own handler so that edits inside them also raise
                // LoadCasesChangedEvent, not just PropertiesChangedEvent.
                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                // LoadCasesChangedEvent fires before PropertiesChangedEvent, so a listener on both
                // sees the load case notice first.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<LoadCombination>? _ulsLoadCombinations;
        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get
            {
                if (_ulsLoadCombinations == null)
                    throw new NullReferenceException("ULSLoadCombinations is not instantiated");
                return _ulsLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(ULSLoadCombinations));
                if (ReferenceEquals(value, _ulsLoadCombinations)) return;
                // Combination collections forward through the plain handler, so their edits raise
                // only PropertiesChangedEvent.
                if (_ulsLoadCombinations != null) ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _ulsLoadCombinations = value;
                ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<SLSLoadCombination>? _slsLoadCombinations;
        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get
            {
                if (_slsLoadCombinations == null)
                    throw new NullReferenceException("SLSLoadCombinations is not instantiated");
                return _slsLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(SLSLoadCombinations));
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
            get
            {
                if (_fireLoadCombinations == null)
                    throw new NullReferenceException("FireLoadCombinations is not instantiated");
                return _fireLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(FireLoadCombinations));
                if (ReferenceEquals(value, _fireLoadCombinations)) return;
                if (_fireLoadCombinations != null) FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _fireLoadCombinations = value;
                FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region ColumnSupport
        private SupportCollection? _supports;
        public SupportCollection Supports
        {
            get
            {
                if (_supports == null) throw new NullReferenceException("Supports is not instantiated");
                return _supports;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(Supports));
                if (ReferenceEquals(value, _supports)) return;
                if (_supports != null) Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _supports = value;
                Supports.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region BeamProperties
        /// <summary>
        /// This field backs the ColumnProperties property despite its name.
        /// </summary>
        private ColumnProperties.ColumnProperties? _beamProperties;

        public ColumnProperties.ColumnProperties ColumnProperties
        {
            get
            {
                if (_beamProperties == null) throw new NullReferenceException("ColumnProperties is not instantiated");
                return _beamProperties;
            }
            set
            {
                if (ReferenceEquals(value, _beamProperties)) return;
                if (_beamProperties != null) ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
                // The null check sits in the assignment here, after the same-reference check and
                // the unsubscribe, rather than first as in the load and support setters.
                _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));
                ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Settings
        private DesignSettings? _designSettings;

        public DesignSettings DesignSettings
        {
            get
            {
                if (_designSettings == null) throw new NullReferenceException("DesignSettings is not instantiated");
                return _designSettings;
            }
            set
            {
                if (ReferenceEquals(value, _designSettings)) return;
                if (_designSettings != null) DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));
                DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private BucklingSettings? _bucklingSettings;
        public BucklingSettings BucklingSettings
        {
            get
            {
                if (_bucklingSettings == null) throw new NullReferenceException("BucklingSettings is not instantiated");
                return _bucklingSettings;
            }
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
            get
            {
                if (_documentationSettings == null)
                    throw new NullReferenceException("DocumentationSettings is not instantiated");
                return _documentationSettings;
            }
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
            get
            {
                if (_fireSettings == null) throw new NullReferenceException("FireSettings is not instantiated");
                return _fireSettings;
            }
            set
            {
                if (ReferenceEquals(value, _fireSettings)) return;
                if (_fireSettings != null) FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));
                FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion
        #endregion
        #region Methods
        /// <summary>
        /// Builds a new list each call in the order ULS, SLS, fire; SLS entries fit because
        /// SLSLoadCombination converts to LoadCombination. The result is a snapshot, so
        /// combinations added afterwards do not appear in it.
        /// </summary>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            List<LoadCombination> LoadCombinations = new List<LoadCombination>();
            LoadCombinations.AddRange(ULSLoadCombinations);
            LoadCombinations.AddRange(SLSLoadCombinations);
            LoadCombinations.AddRange(FireLoadCombinations);
            return LoadCombinations.AsReadOnly();
        }

        /// <summary>
        /// Gathers candidate positions from the support extreme plus every point load location and
        /// both ends of every distributed load, then takes the largest. Example: supports reaching
        /// 6, a point load at 4 and a distributed load from 2 to 8 give 8. Normal point loads are
        /// not consulted.
        /// </summary>
        public double GetMaxLocation()
        {
            List<double> Location = new List<double>();
            // The support collection's own maximum is added only when at least one support exists.
            if (Supports.Any()) Location.Add(Supports.GetMaxLocation());
            foreach (var loadCase in LoadCases)
            {
                Location.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                Location.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                Location.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            } 
            // Max throws on an empty list, so a model with no supports and no point or distributed
            // loads returns 0.
            return Location.Any() ? Location.Max() : 0;
        }

        /// <summary>
        /// Mirror of GetMaxLocation using minima; with supports starting at 1, a point load at 4
        /// and a distributed load from 2 to 8 the result is 1, and with no data at all it is 0.
        /// </summary>
        public double GetMinLocation()
        {
            List<double> Location = new List<double>();
            if (Supports.Any()) Location.Add(Supports.GetMinLocation());
            foreach (var loadCase in LoadCases)
            {
                Location.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                Location.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                Location.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }
            return Location.Any() ? Location.Min() : 0;
        }

        /// <summary>
        /// Concatenates in load case order, keeping each case's own load order; the returned list
        /// is a fresh snapshot.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> pointLoads = new List<PointLoad>();
            foreach (var loadCase in LoadCases)
            {
                pointLoads.AddRange(loadCase.PointLoads);
            }

            return pointLoads.AsReadOnly();
        }

        /// <summary>
        /// Same flattening as GetPointLoads but over each case's NormalPointLoads.
        /// </summary>
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> normalPointLoads = new List<NormalPointLoad>();
            foreach (var loadCase in LoadCases)
            {
                normalPointLoads.AddRange(loadCase.NormalPointLoads);
            }

            return normalPointLoads.AsReadOnly();
        }

        /// <summary>
        /// Same flattening over DistributedLoads; each load appears once, from the case that holds
        /// it.
        /// </summary>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> distributedLoads = new List<DistributedLoad>();
            foreach (var loadCase in LoadCases)
            {
                distributedLoads.AddRange(loadCase.DistributedLoads);
            }

            return distributedLoads.AsReadOnly();
        }

        /// <summary>
        /// Merges another model's setup into this one. The two settings objects are assigned by
        /// reference, so afterwards both models hold the same instances, and an edit through either
        /// model is seen by both and raises events on both.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
           
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;
            // Load cases are matched by name ignoring case; only IncludeSelfWeight and the name
            // are copied, loads are not, and cases absent from the template are kept untouched.
            foreach (var lc in Model.LoadCases)
            {
                var loadCase = LoadCases.FirstOrDefault(item1 => string.Equals(item1.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (loadCase == null)
                {
                    loadCase = new LoadCase();
                    LoadCases.Add(loadCase);
                }
                loadCase.IncludeSelfWeight = lc.IncludeSelfWeight;
                // Overwriting the name adopts the template's casing, so "dead" becomes "Dead" if
                // the template spells it that way.
                loadCase.Name = lc.Name;
            }


            // This loop must follow the load case merge: every case name in the template now
            // exists here, so the First lookup below finds a match for any combination whose cases
            // belong to the template's LoadCases.
            foreach (var lc in Model.ULSLoadCombinations)
            {
                var loadCombination = ULSLoadCombinations.FirstOrDefault(item1 => string.Equals(item1.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (loadCombination == null)
                {
                    loadCombination = new LoadCombination();
                    ULSLoadCombinations.Add(loadCombination);
                }
                // Combinations are matched by name ignoring case as well; existing combinations
                // not in the template remain, as do their factors.
                loadCombination.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    // The case is looked up by name so the factor points at this model's own case
                    // object rather than the template's; First throws if no name matches.
                    var loadCase = LoadCases.First(item1 => string.Equals(item1.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    // Factor entries are matched by case reference, so a repeated template entry
                    // for the same case updates one entry and the last factor wins; entries for
                    // other cases are left as they were.
                    var loadCaseAndFactor = loadCombination.LoadCasesAndFactors.FirstOrDefault(item1 => ReferenceEquals(item1.LoadCase, loadCase));
                    if (loadCaseAndFactor == null)
                    {
                        loadCaseAndFactor = new LoadCaseAndFactor();
                        loadCombination.LoadCasesAndFactors.Add(loadCaseAndFactor);
                    }

                    loadCaseAndFactor.LoadCase = loadCase;
                    loadCaseAndFactor.Factor = lcf.Factor;

                }
            }


            // SLS combinations follow the same merge and additionally copy the deflection check
            // flag and limit.
            foreach (var lc in Model.SLSLoadCombinations)
            {
                var loadCombination = SLSLoadCombinations.FirstOrDefault(item1 => string.Equals(item1.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (loadCombination == null)
                {
                    loadCombination = new SLSLoadCombination();
                    SLSLoadCombinations.Add(loadCombination);
                }
                loadCombination.Name = lc.Name;
                loadCombination.DeflectionCheck = lc.DeflectionCheck;
                loadCombination.DeflectionLimit = lc.DeflectionLimit;

                // Same case lookup and factor merge as for ULS, against the SLS combination's own
                // entries.
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item1 => string.Equals(item1.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var loadCaseAndFactor = loadCombination.LoadCasesAndFactors.FirstOrDefault(item1 => ReferenceEquals(item1.LoadCase, loadCase));
                    if (loadCaseAndFactor == null)
                    {
                        loadCaseAndFactor = new LoadCaseAndFactor();
                        loadCombination.LoadCasesAndFactors.Add(loadCaseAndFactor);
                    }

                    loadCaseAndFactor.LoadCase = loadCase;
                    loadCaseAndFactor.Factor = lcf.Factor;

                }
            }


            // Fire combinations merge exactly like ULS ones, into the separate fire collection.
            foreach (var lc in Model.FireLoadCombinations)
            {
                var loadCombination = FireLoadCombinations.FirstOrDefault(item1 => string.Equals(item1.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (loadCombination == null)
                {
                    loadCombination = new LoadCombination();
                    FireLoadCombinations.Add(loadCombination);
                }
                loadCombination.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item1 => string.Equals(item1.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var loadCaseAndFactor = loadCombination.LoadCasesAndFactors.FirstOrDefault(item1 => ReferenceEquals(item1.LoadCase, loadCase));
                    if (loadCaseAndFactor == null)
                    {
                        loadCaseAndFactor = new LoadCaseAndFactor();
                        loadCombination.LoadCasesAndFactors.Add(loadCaseAndFactor);
                    }

                    loadCaseAndFactor.LoadCase = loadCase;
                    loadCaseAndFactor.Factor = lcf.Factor;

                }
            }
        }
        /// <summary>
        /// Forwards the child's sender unchanged, so listeners can tell which child raised the
        /// change.
        /// </summary>
        private void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Forwards the original sender for the general event but raises LoadCasesChangedEvent with
        /// this model as sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
