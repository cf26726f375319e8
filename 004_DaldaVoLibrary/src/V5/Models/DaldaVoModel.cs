/*
 * Holds one column model: its load cases, ULS, SLS and fire load combinations, supports, column
 * properties and settings. It passes change notices from each part out through a single
 * PropertiesChangedEvent. Each part's setter does the same steps: it refuses null, ignores the
 * same instance being assigned again, moves the relay handler from the old part to the new one and
 * raises the model's events. The query methods flatten loads across load cases or find the span
 * covered by supports and loads. LoadTemplate merges another model's settings, load cases and
 * combinations into this one by case-insensitive name, so load cases must be merged before the
 * combinations that point at them.
 */
using DaldaVo.Library.V5.Models.ColumnProperties;
using DaldaVo.Library.V5.Models.Loads;
using DaldaVo.Library.V5.Models.LoadCombinations;
using DaldaVo.Library.V5.Models.Settings;
using DaldaVo.Library.V5.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using DaldaVo.Library.V5.Enums;

namespace DaldaVo.Library.V5.Models
{
    public class DaldaVoModel : ISaveableDaldaVoModel
    {
        /// <summary>
        /// Has no setter, so every instance reports 5 no matter what is deserialized.
        /// </summary>
        public int Version { get; } = 5;

        /// <summary>
        /// Every part is assigned through its property setter, so the relay handlers are subscribed
        /// from the start. Only DesignSettings receives the design code.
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
        /// Used by JSON deserialization and defaults to Eurocode. Properties the deserializer
        /// assigns afterwards go through the same setters, which move the handlers onto the new
        /// parts.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel()
        : this(designCode: DesignCode.Eurocode) { }

        /// <summary>
        /// When a part raises a change, the sender is that part. When a whole part is replaced, the
        /// sender is this model.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised when the load case collection is replaced or reports a change of its own, with
        /// this model as the sender.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;
        private LoadCaseCollection _loadCases;
        /// <inheritdoc/>
        public LoadCaseCollection LoadCases
        {
            // The getter never hands out null and throws instead. The constructor assigns every
            // backing field, so this only throws if construction was bypassed.
            get => _loadCases ?? throw new NullReferenceException("LoadCases is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("LoadCases");

                // Returning early for the same instance keeps the handler from being subscribed
                // twice and stops events firing for a change that did not happen.
                if (value == _loadCases)
                    return;
                // Unsubscribing the old collection stops it from raising events on this model
                // after it is replaced. On the first assignment from the constructor the field is
                // still null, so this step is skipped.
                if (_loadCases != null)
                    LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
                _loadCases = value;
                // Uses LoadCase_PropertiesChangedEvent rather than the plain relay, so an edit
                // inside the load cases also raises LoadCasesChangedEvent.
                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                // On replacement both events fire, with LoadCasesChangedEvent first and this model
                // as the sender of each.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
        /// <inheritdoc/>
        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get => _ulsLoadCombinations ?? throw new NullReferenceException("ULSLoadCombinations is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ULSLoadCombinations");
                if (value == _ulsLoadCombinations)
                    return;
                if (_ulsLoadCombinations != null)
                    ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _ulsLoadCombinations = value;
                // Combination collections use the plain relay, so changes in them raise only
                // PropertiesChangedEvent.
                ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
        /// <inheritdoc/>
        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get => _slsLoadCombinations ?? throw new NullReferenceException("SLSLoadCombinations is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("SLSLoadCombinations");
                if (value == _slsLoadCombinations)
                    return;
                if (_slsLoadCombinations != null)
                    SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _slsLoadCombinations = value;
                SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;
        /// <inheritdoc/>
        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get => _fireLoadCombinations ?? throw new NullReferenceException("FireLoadCombinations is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("FireLoadCombinations");
                if (value == _fireLoadCombinations)
                    return;
                if (_fireLoadCombinations != null)
                    FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _fireLoadCombinations = value;
                FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private SupportCollection _supports;
        public SupportCollection Supports
        {
            get => _supports ?? throw new NullReferenceException("Supports is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Supports");
                if (value == _supports)
                    return;
                if (_supports != null)
                    Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _supports = value;
                Supports.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// The backing field is named _beamProperties but serves the ColumnProperties property.
        /// </summary>
        private ColumnProperties _beamProperties;
        public ColumnProperties ColumnProperties
        {
            get => _beamProperties ?? throw new NullReferenceException("ColumnProperties is not instantiated");
            set
            {
                if (value == _beamProperties)
                    return;
                if (_beamProperties != null)
                    ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
                // Null is rejected here by the throw expression on the assignment, not by an
                // up-front check as in the collection setters above.
                _beamProperties = value ?? throw new ArgumentNullException("ColumnProperties");
                ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private DesignSettings _designSettings;
        public DesignSettings DesignSettings
        {
            get => _designSettings ?? throw new NullReferenceException("DesignSettings is not instantiated");
            set
            {
                if (value == _designSettings)
                    return;
                if (_designSettings != null)
                    DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _designSettings = value ?? throw new ArgumentNullException("DesignSettings");
                DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private BucklingSettings _bucklingSettings;
        public BucklingSettings BucklingSettings
        {
            get => _bucklingSettings ?? throw new NullReferenceException("BucklingSettings is not instantiated");
            set
            {
                if (value == _bucklingSettings)
                    return;
                if (_bucklingSettings != null)
                    BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _bucklingSettings = value ?? throw new ArgumentNullException("BucklingSettings");
                BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private DocumentationSettings _documentationSettings;
        public DocumentationSettings DocumentationSettings
        {
            get => _documentationSettings ?? throw new NullReferenceException("DocumentationSettings is not instantiated");
            set
            {
                if (value == _documentationSettings)
                    return;
                if (_documentationSettings != null)
                    DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _documentationSettings = value ?? throw new ArgumentNullException("DocumentationSettings");
                DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private FireSettings _fireSettings;
        public FireSettings FireSettings
        {
            get => _fireSettings ?? throw new NullReferenceException("FireSettings is not instantiated");
            set
            {
                if (value == _fireSettings)
                    return;
                if (_fireSettings != null)
                    FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _fireSettings = value ?? throw new ArgumentNullException("FireSettings");
                FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Builds a new list on each call, in the order ULS, then SLS, then fire. The read-only
        /// wrapper holds the membership as it was at the time of the call, and later edits to the
        /// model's collections do not show in it.
        /// </summary>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            List<LoadCombination> loadcombinations = new List<LoadCombination>();
            loadcombinations.AddRange(ULSLoadCombinations);
            loadcombinations.AddRange(SLSLoadCombinations);
            loadcombinations.AddRange(FireLoadCombinations);
            return loadcombinations.AsReadOnly();
        }

        /// <summary>
        /// Takes the largest of the supports' own maximum, every point load location, and the start
        /// and end of every distributed load. Example: supports at 0 and 6 plus a point load at 7.5
        /// gives 7.5. With no supports and no loads the result is 0. NormalPointLoads are not
        /// considered.
        /// </summary>
        public double GetMaxLocation()
        {
            List<double> locations = new List<double>();
            if (this.Supports.Any())
                locations.Add(this.Supports.GetMaxLocation());
            foreach (var loadcase in LoadCases)
            {
                locations.AddRange(loadcase.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(loadcase.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(loadcase.DistributedLoads.Select(item2 => item2.Location.End));
            }
            // Returning 0 when nothing is placed keeps Max from throwing on an empty list.
            return locations.Any() ? locations.Max() : 0;

        }
        /// <summary>
        /// Mirrors GetMaxLocation and takes the smallest value instead. Example: supports at 1 and
        /// 6 plus a distributed load from 0.5 to 3 gives 0.5.
        /// </summary>
        public double GetMinLocation()
        {
            List<double> locations = new List<double>();
            if (this.Supports.Any())
                locations.Add(this.Supports.GetMinLocation());
            foreach (var loadcase in LoadCases)
            {
                locations.AddRange(loadcase.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(loadcase.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(loadcase.DistributedLoads.Select(item2 => item2.Location.End));
            }
            // An empty model yields 0, and callers cannot tell this apart from a real location at
            // 0.
            return locations.Any() ? locations.Min() : 0;
        }

        /// <summary>
        /// Concatenates the point loads of each load case in load case order. Duplicates are kept
        /// and no sorting is done.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> pointLoads = new List<PointLoad>();
            foreach (var loadCase in this.LoadCases)
            {
                pointLoads.AddRange(loadCase.PointLoads);
            }
            return pointLoads.AsReadOnly();
        }
        /// <summary>
        /// NormalPointLoads are a separate list per load case from PointLoads, so they are gathered
        /// here on their own.
        /// </summary>
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> pointLoads = new List<NormalPointLoad>();
            foreach (var loadCase in this.LoadCases)
            {
                pointLoads.AddRange(loadCase.NormalPointLoads);
            }
            return pointLoads.AsReadOnly();
        }
        /// <summary>
        /// Gathers distributed loads in load case order, the same way as the point load methods
        /// above.
        /// </summary>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> distributedLoads = new List<DistributedLoad>();
            foreach (var loadCase in this.LoadCases)
            {
                distributedLoads.AddRange(loadCase.DistributedLoads);
            }
            return distributedLoads.AsReadOnly();
        }

        /// <summary>
        /// Merges a template model into this one and never removes anything already here. Cases and
        /// combinations that exist only in this model are left alone, and loads on the template's
        /// load cases are not copied.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // These are reference assignments, so after this call both models share the same
            // DesignSettings and FireSettings objects. An edit made through either model is seen
            // by both, and the setters subscribe this model's handler to the shared object.
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;
            // Load cases are matched by name, ignoring case. A match is updated in place; a
            // missing one is created and added before its fields are set.
            foreach (var lc in Model.LoadCases)
            {
                var beamloadCase = this.LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (beamloadCase == null)
                {
                    beamloadCase = new LoadCase();
                    this.LoadCases.Add(beamloadCase);
                }
                beamloadCase.IncludeSelfWeight = lc.IncludeSelfWeight;
                // Name is copied even when a case matched, so the letter case of the name follows
                // the template.
                beamloadCase.Name = lc.Name;
                beamloadCase.Duration = lc.Duration;
                beamloadCase.Psi2 = lc.Psi2;
            }
            // Must run after the load case loop, because factors below are resolved against this
            // model's load cases by name.
            foreach (var lc in Model.ULSLoadCombinations)
            {
                var beamLC = this.ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (beamLC == null)
                {
                    beamLC = new LoadCombination();
                    this.ULSLoadCombinations.Add(beamLC);
                }
                beamLC.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException if no case matches. The loop above
                    // ensures every case in the template's LoadCases exists here, but a factor
                    // pointing to a case missing from the template's own LoadCases would throw.
                    var beamLoadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    // Factor entries are matched by reference to the resolved load case. A
                    // repeated merge therefore updates the factor instead of adding a duplicate
                    // entry, and entries that are not in the template stay as they are.
                    var laf = beamLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == beamLoadCase);
                    if (laf == null)
                    {
                        laf = new LoadCaseAndFactor();
                        beamLC.LoadCasesAndFactors.Add(laf);
                    }
                    // Re-assigning the load case on an entry that already matched keeps one code
                    // path for new and existing entries.
                    laf.LoadCase = beamLoadCase;
                    laf.Factor = lcf.Factor;
                }
            }
            // SLS combinations are merged the same way as ULS ones, but also copy their check
            // flags, limits and Psi2 before the factors are merged.
            foreach (var lc in Model.SLSLoadCombinations)
            {
                var beamLC = this.SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (beamLC == null)
                {
                    beamLC = new SLSLoadCombination();
                    this.SLSLoadCombinations.Add(beamLC);
                }
                beamLC.Name = lc.Name;
                beamLC.DeflectionCheck = lc.DeflectionCheck;
                beamLC.DeflectionLimit = lc.DeflectionLimit;
                beamLC.Psi2 = lc.Psi2;
                beamLC.CrackWidthCheck = lc.CrackWidthCheck;
                beamLC.CrackWidthLimit = lc.CrackWidthLimit;
                beamLC.RelativeStressLimit = lc.RelativeStressLimit;
                beamLC.RelativeStressCheck = lc.RelativeStressCheck;
                beamLC.FinalDeflectionCheck = lc.FinalDeflectionCheck;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var beamLoadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var laf = beamLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == beamLoadCase);
                    if (laf == null)
                    {
                        laf = new LoadCaseAndFactor();
                        beamLC.LoadCasesAndFactors.Add(laf);
                    }
                    laf.LoadCase = beamLoadCase;
                    laf.Factor = lcf.Factor;
                }
            }
            // Fire combinations follow exactly the ULS steps and look up load cases in the same
            // shared LoadCases collection.
            foreach (var lc in Model.FireLoadCombinations)
            {
                var beamLC = this.FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (beamLC == null)
                {
                    beamLC = new LoadCombination();
                    this.FireLoadCombinations.Add(beamLC);
                }
                beamLC.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var beamLoadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    var laf = beamLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == beamLoadCase);
                    if (laf == null)
                    {
                        laf = new LoadCaseAndFactor();
                        beamLC.LoadCasesAndFactors.Add(laf);
                    }
                    laf.LoadCase = beamLoadCase;
                    laf.Factor = lcf.Factor;
                }
            }
        }

        /// <summary>
        /// Passes the original sender through, so listeners can tell which part changed.
        /// </summary>
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
        /// <summary>
        /// Called for changes coming from the load case collection. It relays the part's own
        /// sender, then raises LoadCasesChangedEvent with this model as the sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
