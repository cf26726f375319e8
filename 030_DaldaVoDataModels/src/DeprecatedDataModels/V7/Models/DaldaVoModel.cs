/*
 * Holds one structural model made of load cases, supports, the ULS, SLS and fire load-combination
 * lists, column properties and four settings objects, and raises their change notifications again
 * as two model-level events. Each part is reached through a property whose getter throws on an
 * unset backing field and whose setter moves the event subscription from the old object to the new
 * one before announcing the change. The other methods read across those parts. They flatten loads
 * or combinations into read-only lists, find the smallest and largest positions used by supports
 * and loads, and merge a template model's settings, load cases and combinations into this one by
 * name.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V7.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Supports;
using DaldaVo.DataModels.Internals;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V7.Models.Loads.LoadCase;
    /// <summary>
    /// The constructor fills all ten backing fields through their setters, and every setter rejects
    /// null, so a constructed instance has each part present and subscribed.
    /// </summary>
    internal class DaldaVoModel : ISavbleDaldaVoModel
    {
        /// <summary>
        /// Get-only with an initializer, so every instance reports 7.
        /// </summary>
        public int Version { get; } = 7;

        /// <summary>
        /// Its PropertiesChangedEvent is routed to LoadCase_PropertiesChangedEvent, which also
        /// raises LoadCasesChangedEvent; every other part uses _PropertiesChangedEvent.
        /// </summary>
        private LoadCaseCollection _loadCases;

        private SupportCollection _supports;

        /// <summary>
        /// The three combination lists share _PropertiesChangedEvent, so edits inside them never
        /// raise LoadCasesChangedEvent.
        /// </summary>
        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;

        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;

        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;

        /// <summary>
        /// Backing field of the ColumnProperties property.
        /// </summary>
        private ColumnProperties.ColumnProperties _beamProperties;

        private DesignSettings _designSettings;

        private BucklingSettings _bucklingSettings;

        private DocumentationSettings _documentationSettings;

        private FireSettings _fireSettings;

        /// <summary>
        /// Raised with the original sender when any part reports a change, and with this model as
        /// sender when a part is replaced.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        /// <summary>
        /// Raised only for load cases: when the LoadCases collection is replaced, or when that
        /// collection reports a property change.
        /// </summary>
        public event EventHandler<EventArgs> LoadCasesChangedEvent;

        /// <summary>
        /// Assigns through the setters rather than the fields so that each part gets its change
        /// handler attached; the events are null here because nothing can have subscribed yet.
        /// Column properties start as a SteelColumnProperties instance.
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
        /// Parameterless entry point for JSON deserialization, defaulting to Eurocode; any property
        /// the deserializer then assigns goes through its setter, which replaces the default and
        /// moves the subscription.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode)
        {

        }

        public LoadCaseCollection LoadCases
        {
            get
            {
                if (_loadCases == null)
                    throw new NullReferenceException($"{nameof(LoadCases)} is not instantiated");
                return _loadCases;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(LoadCases));

                // Reassigning the same instance returns early, so the handler is never attached
                // twice and no event is raised.
                if (value == _loadCases)
                    return;

                // Detach from the outgoing collection first so that it can no longer raise this
                // model's events once replaced.
                if (_loadCases != null)
                    LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

                _loadCases = value;
                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                // Raises LoadCasesChangedEvent and then PropertiesChangedEvent, both with this
                // model as sender; LoadCase_PropertiesChangedEvent uses the opposite order for
                // in-place edits.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get
            {
                if (_ulsLoadCombinations == null)
                    throw new NullReferenceException($"{nameof(ULSLoadCombinations)} is not instantiated");
                return _ulsLoadCombinations;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(ULSLoadCombinations));

                // Same early return as LoadCases: an identical reference attaches nothing and
                // raises nothing.
                if (value == _ulsLoadCombinations)
                    return;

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
                if (_slsLoadCombinations == null)
                    throw new NullReferenceException($"{nameof(SLSLoadCombinations)} is not instantiated");
                return _slsLoadCombinations;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(SLSLoadCombinations));

                if (value == _slsLoadCombinations)
                    return;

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
                if (_fireLoadCombinations == null)
                    throw new NullReferenceException($"{nameof(FireLoadCombinations)} is not instantiated");
                return _fireLoadCombinations;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(FireLoadCombinations));

                if (value == _fireLoadCombinations)
                    return;

                if (_fireLoadCombinations != null)
                    FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _fireLoadCombinations = value;
                FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// GetMaxLocation and GetMinLocation ask this collection for its extreme location only when
        /// it has at least one support.
        /// </summary>
        public SupportCollection Supports
        {
            get
            {
                if (_supports == null)
                    throw new NullReferenceException($"{nameof(Supports)} is not instantiated");
                return _supports;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(Supports));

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
        /// Named ColumnProperties but stored in _beamProperties; LoadTemplate does not copy it.
        /// </summary>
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
                if (value == _beamProperties)
                    return;

                if (_beamProperties != null)
                    ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

                // Removing a handler that is not attached does nothing, so after the next lines
                // the incoming object carries exactly one subscription from this model.
                if (value != null)
                    value.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));
                ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// LoadTemplate may assign another model's instance here, after which both models reference
        /// the same settings object.
        /// </summary>
        public DesignSettings DesignSettings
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

        public BucklingSettings BucklingSettings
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

        public DocumentationSettings DocumentationSettings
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

        public FireSettings FireSettings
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
        /// Concatenates the lists in the order ULS, SLS, fire; SLS entries fit because
        /// SLSLoadCombination converts to LoadCombination. The result wraps a new list, so
        /// combinations added to the model later do not appear in it.
        /// </summary>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            List<LoadCombination> ret = new List<LoadCombination>();
            ret.AddRange(ULSLoadCombinations);
            ret.AddRange(SLSLoadCombinations);
            ret.AddRange(FireLoadCombinations);
            return ret.AsReadOnly();
        }

        /// <summary>
        /// Gathers candidate positions: one value from the supports, each point-load location, and
        /// both ends of each distributed load in every load case. For example, supports reaching 6,
        /// a point load at 2 and a distributed load from 1 to 8 give 8.
        /// </summary>
        public double GetMaxLocation()
        {
            List<double> ret = new List<double>();

            if (Supports.Any())
                ret.Add(Supports.GetMaxLocation());

            foreach (LoadCase loadCase in LoadCases)
            {
                ret.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                ret.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                ret.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            // Max throws on an empty sequence, so a model with no supports and no loads returns 0
            // instead.
            return ret.Any() ? ret.Max() : 0;
        }

        /// <summary>
        /// Uses the same candidates as GetMaxLocation but takes the minimum. For example, a single
        /// point load at 3 and nothing else gives 3, not 0; 0 is returned only when there are no
        /// candidates at all.
        /// </summary>
        public double GetMinLocation()
        {
            List<double> ret = new List<double>();

            if (Supports.Any())
                ret.Add(Supports.GetMinLocation());

            foreach (LoadCase loadCase in LoadCases)
            {
                ret.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                ret.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                ret.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            return ret.Any() ? ret.Min() : 0;
        }

        /// <summary>
        /// Flattens the point loads of every load case in load-case order; the result does not
        /// record which case each load came from.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> ret = new List<PointLoad>();
            foreach (LoadCase item in LoadCases)
            {
                ret.AddRange(item.PointLoads);
            }
            return ret.AsReadOnly();
        }

        /// <summary>
        /// Same flattening as GetPointLoads, over each load case's NormalPointLoads.
        /// </summary>
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> ret = new List<NormalPointLoad>();
            foreach (LoadCase item in LoadCases)
            {
                ret.AddRange(item.NormalPointLoads);
            }

            return ret.AsReadOnly();
        }

        /// <summary>
        /// Same flattening, over distributed loads; GetMaxLocation and GetMinLocation read these
        /// loads' Start and End positions directly rather than through this method.
        /// </summary>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> ret = new List<DistributedLoad>();
            foreach (LoadCase item in LoadCases)
            {
                ret.AddRange(item.DistributedLoads);
            }

            return ret.AsReadOnly();
        }

        /// <summary>
        /// Merges Model into this model instead of replacing it. Settings are taken over, and load
        /// cases and combinations are matched by name ignoring case, then updated if found or
        /// appended if not. Nothing here is removed, entries with no counterpart in Model keep
        /// their values, and supports, column properties, buckling and documentation settings and
        /// the loads themselves are not copied.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // The setters store the template's own instances, so afterwards handlers of both
            // models listen to these settings objects.
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;

            // Load cases are merged first because every combination below looks its load cases up
            // by name in this model's list.
            foreach (LoadCase lc in Model.LoadCases)
            {
                // If several load cases here share a name apart from letter case, only the first
                // one in the list is updated.
                LoadCase existing = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (existing is null)
                {
                    existing = new LoadCase();
                    LoadCases.Add(existing);
                }
                existing.IncludeSelfWeight = lc.IncludeSelfWeight;
                // The name is overwritten with the template's spelling, so a local "dead" that
                // matches a template "Dead" becomes "Dead".
                existing.Name = lc.Name;
                existing.Duration = lc.Duration;
                existing.Psi2 = lc.Psi2;
            }

            // Only the name and the factors are merged for ULS combinations; factors already
            // present for load cases the template combination does not mention stay in place.
            foreach (LoadCombination lc in Model.ULSLoadCombinations)
            {
                LoadCombination existing = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (existing is null)
                {
                    existing = new LoadCombination();
                    ULSLoadCombinations.Add(existing);
                }
                existing.Name = lc.Name;

                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException when the referenced name is in
                    // neither Model.LoadCases nor this model's own list; otherwise it resolves to
                    // this model's instance, not the template's.
                    LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    // Matches by reference to this model's load case, so an existing factor for
                    // that case is overwritten rather than duplicated.
                    LoadCaseAndFactor existingLCF = existing.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF is null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        existing.LoadCasesAndFactors.Add(existingLCF);
                    }

                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            // Besides the name, SLS combinations take over the deflection, crack-width,
            // relative-stress and final-deflection settings and Psi2; the factor merge that
            // follows works the same way as for ULS.
            foreach (SLSLoadCombination lc in Model.SLSLoadCombinations)
            {
                SLSLoadCombination existing = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (existing is null)
                {
                    existing = new SLSLoadCombination();
                    SLSLoadCombinations.Add(existing);
                }
                existing.Name = lc.Name;
                existing.DeflectionCheck = lc.DeflectionCheck;
                existing.DeflectionLimit = lc.DeflectionLimit;
                existing.Psi2 = lc.Psi2;

                existing.CrackWidthCheck = lc.CrackWidthCheck;
                existing.CrackWidthLimit = lc.CrackWidthLimit;

                existing.RelativeStressLimit = lc.RelativeStressLimit;
                existing.RelativeStressCheck = lc.RelativeStressCheck;

                existing.FinalDeflectionCheck = lc.FinalDeflectionCheck;


                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    LoadCaseAndFactor existingLCF = existing.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF is null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        existing.LoadCasesAndFactors.Add(existingLCF);
                    }

                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }

            // Fire combinations follow the ULS pattern: name and factors only, matched by name and
            // then by load-case reference.
            foreach (LoadCombination lc in Model.FireLoadCombinations)
            {
                LoadCombination existing = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (existing is null)
                {
                    existing = new LoadCombination();
                    FireLoadCombinations.Add(existing);
                }
                existing.Name = lc.Name;

                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    LoadCase loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    LoadCaseAndFactor existingLCF = existing.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (existingLCF is null)
                    {
                        existingLCF = new LoadCaseAndFactor();
                        existing.LoadCasesAndFactors.Add(existingLCF);
                    }
                    existingLCF.LoadCase = loadCase;
                    existingLCF.Factor = lcf.Factor;
                }
            }
        }

        /// <summary>
        /// Forwards the original sender unchanged, so listeners see which part changed rather than
        /// the model.
        /// </summary>
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises PropertiesChangedEvent with the original sender first, then LoadCasesChangedEvent
        /// with this model as sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
