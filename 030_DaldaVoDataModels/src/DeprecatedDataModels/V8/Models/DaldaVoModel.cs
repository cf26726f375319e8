/*
 * Aggregates a beam model's load cases, supports, ULS/SLS/fire load combinations and several
 * settings objects, and relays change notifications from each of them through its own events.
 * Every property setter follows the same pattern: return early on the same instance, detach the
 * model's handler from the old child, store the new one, attach the handler, then raise
 * PropertiesChangedEvent. Load cases get a separate handler that also raises
 * LoadCasesChangedEvent. The query methods flatten loads and combinations across all load cases
 * and find the extent of load and support locations. LoadTemplate merges settings, load groups,
 * self-weight flags and combinations from another model into this one, matching items by name.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;
using DaldaVo.DataModels.Internals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases.LoadCase;
    internal class DaldaVoModel : ISavbleDaldaVoModel
    {
        /// <summary>
        /// Backs LoadCases; unlike the other children it is wired to
        /// LoadCase_PropertiesChangedEvent, so edits inside it also raise LoadCasesChangedEvent.
        /// </summary>
        private LoadCaseCollection _loadCases;
        private SupportCollection _supports;

        /// <summary>
        /// The three combination lists all use the same relay handler; ULS and fire hold plain
        /// LoadCombination items, while SLS holds SLSLoadCombination items that also carry check
        /// flags and limits.
        /// </summary>
        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;

        /// <summary>
        /// Backs the ColumnProperties property; the constructor fills it with a
        /// SteelColumnProperties instance.
        /// </summary>
        private ColumnProperties.ColumnProperties _beamProperties;
        private DesignSettings _designSettings;
        private BucklingSettings _bucklingSettings;
        private DocumentationSettings _documentationSettings;
        private FireSettings _fireSettings;

        /// <summary>
        /// Always 8, whatever the contents of the instance.
        /// </summary>
        public int Version => 8;

        /// <summary>
        /// Assigns through the property setters rather than the fields, so each child gets its
        /// handler attached; no one can have subscribed yet, so the events raised here reach
        /// nobody. Only DesignSettings receives the design code.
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
        /// Used by System.Text.Json; it builds a Eurocode default, and any deserialized values then
        /// go through the setters, which rewire the handlers to the new children.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode)
        {
        }

        /// <summary>
        /// Raised when any child is replaced, with this model as sender, or relayed from a child's
        /// own event, with that child as sender.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised when LoadCases is replaced or when the load case collection reports a change; the
        /// sender is always this model.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;

        public LoadCaseCollection LoadCases
        {
            get
            {
                // The setters refuse null and both constructors assign every field, so this guard
                // only trips if a field is left unset by other means.
                if (_loadCases is null)
                    throw new NullReferenceException($"{nameof(LoadCases)} is not instantiated");

                return _loadCases;
            }

            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(LoadCases));
                // Reassigning the current instance returns here, so the handler is not attached a
                // second time and no event fires.
                if (value == _loadCases)
                    return;

                // The getter still returns the old collection at this point; detaching first stops
                // it from raising this model's events after it is replaced.
                if (!(_loadCases is null))
                    LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

                _loadCases = value;

                // Both events fire after the swap, so subscribers already see the new collection
                // when they read LoadCases.
                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get
            {
                if (_ulsLoadCombinations is null)
                    throw new NullReferenceException($"{nameof(ULSLoadCombinations)} is not instantiated");

                return _ulsLoadCombinations;
            }
            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(ULSLoadCombinations));
                // Same-instance check, as in LoadCases; without it the handler would be added
                // twice and each change relayed twice.
                if (value == _ulsLoadCombinations)
                    return;

                // Detach from the old list before the field is overwritten, while the getter can
                // still reach it.
                if (_ulsLoadCombinations != null)
                    ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _ulsLoadCombinations = value;

                ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get
            {
                if (_slsLoadCombinations is null)
                    throw new NullReferenceException($"{nameof(SLSLoadCombinations)} is not instantiated");

                return _slsLoadCombinations;
            }
            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(SLSLoadCombinations));
                if (value == _slsLoadCombinations)
                    return;

                // Same detach, store, attach and notify order as the ULS list.
                if (_slsLoadCombinations != null)
                    SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _slsLoadCombinations = value;

                SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get
            {
                if (_fireLoadCombinations is null)
                    throw new NullReferenceException($"{nameof(FireLoadCombinations)} is not instantiated");

                return _fireLoadCombinations;
            }
            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(FireLoadCombinations));
                if (value == _fireLoadCombinations)
                    return;

                // Same detach, store, attach and notify order as the ULS list.
                if (_fireLoadCombinations != null)
                    FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _fireLoadCombinations = value;

                FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCollection Supports
        {
            get
            {
                if (_supports is null)
                    throw new NullReferenceException($"{nameof(Supports)} is not instantiated");

                return _supports;
            }

            set
            {
                if (value is null)
                    throw new ArgumentNullException(nameof(Supports));
                if (value == _supports)
                    return;

                // Detach from the old support collection before it is replaced.
                if (!(_supports is null))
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
                if (_beamProperties is null)
                    throw new NullReferenceException($"{nameof(ColumnProperties)} is not instantiated");

                return _beamProperties;
            }

            set
            {
                if (value == _beamProperties)
                    return;

                // Detach from the current properties object while the getter still returns it.
                if (_beamProperties != null)
                    ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Removing a handler that is not attached does nothing, so this clears any
                // existing subscription on the incoming object and guarantees the add below leaves
                // exactly one.
                if (value != null)
                    value.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // A null value throws here, after the early-return and unsubscribe steps above
                // have already run.
                _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));

                ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public DesignSettings DesignSettings
        {
            get
            {
                if (_designSettings is null)
                    throw new NullReferenceException($"{nameof(DesignSettings)} is not instantiated");

                return _designSettings;
            }
            set
            {
                if (value == _designSettings)
                    return;

                if (_designSettings != null)
                    DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Null is rejected here through the throw expression, after the old settings
                // object has been detached.
                _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));

                DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public BucklingSettings BucklingSettings
        {
            get
            {
                if (_bucklingSettings is null)
                    throw new NullReferenceException($"{nameof(BucklingSettings)} is not instantiated");

                return _bucklingSettings;
            }
            set
            {
                if (value == _bucklingSettings)
                    return;

                if (_bucklingSettings != null)
                    BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Null is rejected here through the throw expression, after the old settings
                // object has been detached.
                _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));

                BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentationSettings DocumentationSettings
        {
            get
            {
                if (_documentationSettings is null)
                    throw new NullReferenceException($"{nameof(DocumentationSettings)} is not instantiated");

                return _documentationSettings;
            }
            set
            {
                if (value == _documentationSettings)
                    return;

                if (_documentationSettings != null)
                    DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Null is rejected here through the throw expression, after the old settings
                // object has been detached.
                _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

                DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public FireSettings FireSettings
        {
            get
            {
                if (_fireSettings is null)
                    throw new NullReferenceException($"{nameof(FireSettings)} is not instantiated");

                return _fireSettings;
            }
            set
            {
                if (value == _fireSettings)
                    return;

                if (_fireSettings != null)
                    FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Null is rejected here through the throw expression, after the old settings
                // object has been detached.
                _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

                FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Concatenates ULS, then SLS, then fire combinations into a new list; SLS items can be
        /// added because SLSLoadCombination is usable as LoadCombination. The items are the model's
        /// own objects, but later changes to the model's lists do not show up in the returned
        /// wrapper.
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
        /// Gathers the supports' maximum plus every point-load location and both ends of every
        /// distributed load, then takes the largest; for supports reaching 6.0 and a point load at
        /// 7.5 it returns 7.5. Normal point loads are not considered.
        /// </summary>
        public double GetMaxLocation()
        {
            var result = new List<double>();
            // The supports are only asked for their extreme when at least one exists.
            if (Supports.Any())
                result.Add(Supports.GetMaxLocation());

            foreach (var loadCase in LoadCases)
            {
                result.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                result.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                result.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            // With no supports and no loads the list is empty and 0 is returned instead of letting
            // Max throw.
            if (result.Any()) return result.Max();

            return 0;
        }
        /// <summary>
        /// Mirrors GetMaxLocation with minima: for supports starting at 0.0 and a distributed load
        /// running from -1.0 to 2.0 it returns -1.0; an empty model gives 0.
        /// </summary>
        public double GetMinLocation()
        {
            var result = new List<double>();
            if (Supports.Any())
                result.Add(Supports.GetMinLocation());

            foreach (var loadCase in LoadCases)
            {
                result.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                result.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                result.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            if (result.Any()) return result.Min();

            return 0;
        }

        /// <summary>
        /// Flattens the point loads of every load case, in load-case order, into a new read-only
        /// list.
        /// </summary>
        public IReadOnlyList<Loads.PointLoad> GetPointLoads()
        {
            var result = new List<Loads.PointLoad>();
            foreach (var loadCase in LoadCases)
            {
                result.AddRange(loadCase.PointLoads);
            }
            return result.AsReadOnly();
        }

        /// <summary>
        /// Same flattening as GetPointLoads, for normal point loads.
        /// </summary>
        public IReadOnlyList<Loads.NormalPointLoad> GetNormalPointLoads()
        {
            var result = new List<Loads.NormalPointLoad>();
            foreach (var loadCase in LoadCases)
            {
                result.AddRange(loadCase.NormalPointLoads);
            }
            return result.AsReadOnly();
        }

        /// <summary>
        /// Same flattening as GetPointLoads, for distributed loads.
        /// </summary>
        public IReadOnlyList<Loads.DistributedLoad> GetDistributedLoads()
        {
            var result = new List<Loads.DistributedLoad>();
            foreach (var loadCase in LoadCases)
            {
                result.AddRange(loadCase.DistributedLoads);
            }
            return result.AsReadOnly();
        }

        /// <summary>
        /// Merges another model's setup into this one without removing anything: load cases must
        /// already exist here by name, combinations are matched by case-insensitive name and
        /// updated or appended, and combinations or factors present only in this model are kept.
        /// The template's loads and supports are not copied.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // Maps each template load group to this model's group of the same Type, because load
            // cases here must point at this model's own group objects.
            var loadGroupMap = new Dictionary<LoadGroup, LoadGroup>();

            foreach (var item in Model.LoadCases.GetLoadGroupOptions())
            {
                // Dictionary.Add throws if the template offers the same group twice.
                loadGroupMap.Add(item, LoadCases.GetLoadGroupByType(item.Type));
            }

            // These settings objects are assigned by reference, so both models then share the same
            // instances and both stay subscribed to their events.
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;

            foreach (var loadCase in Model.LoadCases)
            {
                // Every template load case needs a counterpart in this model with the same name;
                // only the self-weight flag and load group are copied across.
                var match = LoadCases.GetByName(loadCase.Name);
                match.IncludeSelfWeight = loadCase.IncludeSelfWeight;

                // TryGetValue leaves loadGroup null when the template case uses a group that was
                // not in its own options list, and that stops the import with an exception.
                loadGroupMap.TryGetValue(loadCase.LoadGroup, out var loadGroup);
                if (loadGroup is null)
                    throw new Exception("Unable to map loadgroup");

                match.LoadGroup = loadGroup;
            }

            foreach (var ulsCombination in Model.ULSLoadCombinations)
            {
                // Case-insensitive match, so a template "ULS 1" updates an existing "uls 1" here.
                var combinationMatch = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, ulsCombination.Name, StringComparison.OrdinalIgnoreCase));
                if (combinationMatch is null)
                {
                    combinationMatch = new LoadCombination();
                    ULSLoadCombinations.Add(combinationMatch);
                }
                // The name is overwritten with the template's spelling, so "uls 1" becomes "ULS
                // 1".
                combinationMatch.Name = ulsCombination.Name;

                foreach (var loadCaseFactor in ulsCombination.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException when no load case here has the
                    // referenced name; at this point the settings and earlier combinations have
                    // already been changed.
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, loadCaseFactor.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    // Matches by reference to this model's load case, so a repeated import updates
                    // the existing factor instead of adding a duplicate entry.
                    var lcfMatch = combinationMatch.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfMatch is null)
                    {
                        lcfMatch = new Models.LoadCombinations.LoadCaseAndFactor();
                        combinationMatch.LoadCasesAndFactors.Add(lcfMatch);
                    }
                    lcfMatch.LoadCase = loadCase;
                    lcfMatch.Factor = loadCaseFactor.Factor;
                }
            }

            foreach (var combination in Model.SLSLoadCombinations)
            {
                // SLS combinations follow the same name matching as ULS and also copy every check
                // flag and limit.
                var combinationMatch = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, combination.Name, StringComparison.OrdinalIgnoreCase));
                if (combinationMatch is null)
                {
                    combinationMatch = new Models.LoadCombinations.SLSLoadCombination();
                    SLSLoadCombinations.Add(combinationMatch);
                }
                combinationMatch.Name = combination.Name;
                combinationMatch.DeflectionCheck = combination.DeflectionCheck;
                combinationMatch.DeflectionLimit = combination.DeflectionLimit;
                combinationMatch.CrackWidthCheck = combination.CrackWidthCheck;
                combinationMatch.CrackWidthLimit = combination.CrackWidthLimit;
                combinationMatch.RelativeStressLimit = combination.RelativeStressLimit;
                combinationMatch.RelativeStressCheck = combination.RelativeStressCheck;
                combinationMatch.FinalDeflectionCheck = combination.FinalDeflectionCheck;

                foreach (var loadCaseFactor in combination.LoadCasesAndFactors)
                {
                    // Resolved against this model's load cases by case-insensitive name, as in the
                    // ULS loop.
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, loadCaseFactor.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var lcfMatch = combinationMatch.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfMatch is null)
                    {
                        lcfMatch = new Models.LoadCombinations.LoadCaseAndFactor();
                        combinationMatch.LoadCasesAndFactors.Add(lcfMatch);
                    }
                    lcfMatch.LoadCase = loadCase;
                    lcfMatch.Factor = loadCaseFactor.Factor;
                }
            }

            foreach (var fireCombination in Model.FireLoadCombinations)
            {
                // Fire combinations are merged exactly like ULS ones: matched or appended by name,
                // factors updated per load case.
                var combinationMatch = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, fireCombination.Name, StringComparison.OrdinalIgnoreCase));
                if (combinationMatch is null)
                {
                    combinationMatch = new LoadCombination();
                    FireLoadCombinations.Add(combinationMatch);
                }
                combinationMatch.Name = fireCombination.Name;

                foreach (var loadCaseFactor in fireCombination.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, loadCaseFactor.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var lcfMatch = combinationMatch.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfMatch is null)
                    {
                        lcfMatch = new Models.LoadCombinations.LoadCaseAndFactor();
                        combinationMatch.LoadCasesAndFactors.Add(lcfMatch);
                    }
                    lcfMatch.LoadCase = loadCase;
                    lcfMatch.Factor = loadCaseFactor.Factor;
                }
            }
        }


        /// <summary>
        /// Relays a child's notification unchanged, keeping the child as sender so subscribers can
        /// tell which part changed.
        /// </summary>
        private void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Relays the change with the original sender, then raises LoadCasesChangedEvent with this
        /// model as sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
