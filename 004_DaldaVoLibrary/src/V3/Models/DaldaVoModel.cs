/*
 * Aggregates a beam or column design model: load cases, supports, the ULS, SLS and fire load
 * combination lists, column properties and several settings objects. It relays their change
 * notifications through one PropertiesChangedEvent so a listener hears about an edit anywhere in
 * the tree. Every property setter rejects null and ignores reassignment of the same instance. It
 * detaches the relay handler from the old child, attaches it to the new one, then raises the
 * event. The constructor assigns each child through these setters, so handlers are wired from the
 * start. Query methods flatten loads and locations across load cases, and LoadTemplate merges
 * another model into this one by case-insensitive name.
 */
using DaldaVo.Library.V3.Enums;
using DaldaVo.Library.V3.Models.ColumnProperties;
using DaldaVo.Library.V3.Models.LoadCombinations;
using DaldaVo.Library.V3.Models.Loads;
using DaldaVo.Library.V3.Models.Settings;
using DaldaVo.Library.V3.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.V3.Models
{
    public class DaldaVoModel : ISaveableDaldaVoModel
    {
        /// <summary>
        /// Get-only, so System.Text.Json writes it on serialization but has no setter to overwrite
        /// it on deserialization; every instance reports 3.
        /// </summary>
        public int Version { get; } = 3;

        /// <summary>
        /// The design code only reaches DesignSettings; every other child starts from its own
        /// defaults, and the column properties start as the steel variant.
        /// </summary>
        public DaldaVoModel(DesignCode designCode)
        {
            // Assigned through the properties, not the fields, so each child's change event is
            // hooked to the relay handlers; no listener can be attached yet, so the events raised
            // here go nowhere.
            this.LoadCases = new LoadCaseCollection();
            this.Supports = new SupportCollection();

            this.ULSLoadCombinations = new PropertyChangedCollection<LoadCombination>();
            this.SLSLoadCombinations = new PropertyChangedCollection<SLSLoadCombination>();
            this.FireLoadCombinations = new PropertyChangedCollection<LoadCombination>();

            this.DesignSettings = new DesignSettings(designCode);
            this.FireSettings = new FireSettings();

            this.ColumnProperties = new SteelColumnProperties();
            this.BucklingSettings = new BucklingSettings();
            this.DocumentationSettings = new DocumentationSettings();
        }

        /// <summary>
        /// Deserialization runs this first with Eurocode defaults, then replaces children through
        /// the setters, which moves the relay handlers from the default instances to the
        /// deserialized ones.
        /// </summary>
        [JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode)
        {
        }

        /// <summary>
        /// Raised when a child object is replaced, with the model as sender, and relayed from
        /// children, with the child that raised it as sender.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised only when the LoadCases collection is replaced or reports a change of its own,
        /// never for combinations, supports or settings.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;

        //Fields
        private LoadCaseCollection? _loadCases;
        private SupportCollection? _supports;

        private PropertyChangedCollection<LoadCombination>? _ulsLoadCombinations;
        private PropertyChangedCollection<SLSLoadCombination>? _slsLoadCombinations;
        private PropertyChangedCollection<LoadCombination>? _fireLoadCombinations;

        /// <summary>
        /// Backs the ColumnProperties property despite its name.
        /// </summary>
        private ColumnProperties.ColumnProperties? _beamProperties;
        private DesignSettings? _designSettings;
        private BucklingSettings? _bucklingSettings;
        private DocumentationSettings? _documentationSettings;
        private FireSettings? _fireSettings;

        public LoadCaseCollection LoadCases
        {
            get
            {
                // Throws rather than returning null, so the non-nullable property type holds for
                // callers.
                if (this._loadCases == null) throw new NullReferenceException("LoadCases is not instantiated");
                return this._loadCases;
            }
            set
            {
                // The null check comes before the identity check, so assigning null always throws,
                // even while the field is still unset.
                if (value == null) throw new ArgumentNullException(nameof(LoadCases));
                // Reassigning the current instance returns early; without this the handler would
                // be subscribed a second time and every change would be reported twice.
                if (value == this._loadCases) return;
                // Unsubscribing before replacing matters: otherwise the discarded collection would
                // keep raising events into this model.
                if (this._loadCases != null) this.LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;
                this._loadCases = value;
                this.LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;
                // Load case replacement raises LoadCasesChangedEvent first, then the general
                // PropertiesChangedEvent.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get
            {
                if (this._ulsLoadCombinations == null) throw new NullReferenceException("ULSLoadCombinations is not instantiated");
                return this._ulsLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(ULSLoadCombinations));
                if (value == this._ulsLoadCombinations) return;
                if (this._ulsLoadCombinations != null) this.ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._ulsLoadCombinations = value;
                // Combination lists use the generic relay, so their edits raise only
                // PropertiesChangedEvent and not LoadCasesChangedEvent.
                this.ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get
            {
                if (this._slsLoadCombinations == null) throw new NullReferenceException("SLSLoadCombinations is not instantiated");
                return this._slsLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(SLSLoadCombinations));
                if (value == this._slsLoadCombinations) return;
                if (this._slsLoadCombinations != null) this.SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._slsLoadCombinations = value;
                this.SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get
            {
                if (this._fireLoadCombinations == null) throw new NullReferenceException("FireLoadCombinations is not instantiated");
                return this._fireLoadCombinations;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(FireLoadCombinations));
                if (value == this._fireLoadCombinations) return;
                if (this._fireLoadCombinations != null) this.FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._fireLoadCombinations = value;
                this.FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public SupportCollection Supports
        {
            get
            {
                if (this._supports == null) throw new NullReferenceException("Supports is not instantiated");
                return this._supports;
            }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(Supports));
                if (value == this._supports) return;
                if (this._supports != null) this.Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._supports = value;
                // Supports also use the generic relay; moving or adding a support does not raise
                // LoadCasesChangedEvent.
                this.Supports.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public ColumnProperties.ColumnProperties ColumnProperties
        {
            get
            {
                if (this._beamProperties == null) throw new NullReferenceException("ColumnProperties is not instantiated");
                return this._beamProperties;
            }
            set
            {
                if (value == this._beamProperties) return;
                if (this._beamProperties != null) this.ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;
                // A null value is rejected through the null-coalescing throw, which raises
                // ArgumentNullException.
                this._beamProperties = value ?? throw new ArgumentNullException(nameof(ColumnProperties));
                this.ColumnProperties.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public DesignSettings DesignSettings
        {
            get
            {
                if (this._designSettings == null) throw new NullReferenceException("DesignSettings is not instantiated");
                return this._designSettings;
            }
            set
            {
                if (value == this._designSettings) return;
                if (this._designSettings != null) this.DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));
                this.DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public BucklingSettings BucklingSettings
        {
            get
            {
                if (this._bucklingSettings == null) throw new NullReferenceException("BucklingSettings is not instantiated");
                return this._bucklingSettings;
            }
            set
            {
                if (value == this._bucklingSettings) return;
                if (this._bucklingSettings != null) this.BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));
                this.BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentationSettings DocumentationSettings
        {
            get
            {
                if (this._documentationSettings == null) throw new NullReferenceException("DocumentationSettings is not instantiated");
                return this._documentationSettings;
            }
            set
            {
                if (value == this._documentationSettings) return;
                if (this._documentationSettings != null) this.DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));
                this.DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public FireSettings FireSettings
        {
            get
            {
                if (this._fireSettings == null) throw new NullReferenceException("FireSettings is not instantiated");
                return this._fireSettings;
            }
            set
            {
                if (value == this._fireSettings) return;
                if (this._fireSettings != null) this.FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;
                this._fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));
                this.FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                this.PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Order is ULS, then SLS, then fire; SLS combinations fit in the list because they are
        /// LoadCombination instances. The result is a read-only wrapper over a fresh list, so it
        /// cannot be edited and does not follow later changes to the model.
        /// </summary>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            List<LoadCombination> LoadCombos = new List<LoadCombination>();
            LoadCombos.AddRange(this.ULSLoadCombinations);
            LoadCombos.AddRange(this.SLSLoadCombinations);
            LoadCombos.AddRange(this.FireLoadCombinations);
            return LoadCombos.AsReadOnly();
        }

        /// <summary>
        /// Supports contribute one value only when the collection is non-empty. Each point load
        /// contributes its location, and each distributed load contributes both its start and end.
        /// Example: supports at 0 and 6, a point load at 2.5 and a distributed load from 1 to 7.5
        /// give 7.5. With no supports and no loads the result is 0.
        /// </summary>
        public double GetMaxLocation()
        {
            List<double> locations = new List<double>();

            if (this.Supports.Any())
                locations.Add(this.Supports.GetMaxLocation());

            foreach (LoadCase loadCase in this.LoadCases)
            {
                locations.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            // The empty case is tested first because Max on an empty sequence throws
            // InvalidOperationException.
            if (locations.Any())
                return locations.Max();
            else return 0;
        }

        /// <summary>
        /// Mirror of GetMaxLocation over the same candidates. Example: supports at 1 and 6 with a
        /// distributed load from 0.5 to 3 give 0.5. With nothing to measure it returns 0, not an
        /// infinity.
        /// </summary>
        public double GetMinLocation()
        {
            List<double> locations = new List<double>();

            if (this.Supports.Any())
                locations.Add(this.Supports.GetMinLocation());

            foreach (LoadCase loadCase in this.LoadCases)
            {
                locations.AddRange(loadCase.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(loadCase.DistributedLoads.Select(item2 => item2.Location.End));
            }

            if (locations.Any())
                return locations.Min();
            else return 0;
        }

        /// <summary>
        /// Concatenates point loads in load case order into a new list on each call; the loads
        /// themselves are the same objects held by the cases.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> pLoads = new List<PointLoad>();
            foreach (LoadCase LC in this.LoadCases)
            {
                pLoads.AddRange(LC.PointLoads);
            }
            return pLoads.AsReadOnly();
        }

        /// <summary>
        /// Same flattening for the NormalPointLoads of each case, kept separate from GetPointLoads.
        /// </summary>
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> pLoads = new List<NormalPointLoad>();
            foreach (LoadCase LC in this.LoadCases)
            {
                pLoads.AddRange(LC.NormalPointLoads);
            }
            return pLoads.AsReadOnly();
        }

        /// <summary>
        /// Same flattening for distributed loads; editing a returned load edits the model's own
        /// load.
        /// </summary>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> pLoads = new List<DistributedLoad>();
            foreach (LoadCase LC in this.LoadCases)
            {
                pLoads.AddRange(LC.DistributedLoads);
            }
            return pLoads.AsReadOnly();
        }

        /// <summary>
        /// Merges rather than replaces: cases and combinations are matched by case-insensitive
        /// name, unmatched ones are added, and nothing already in this model is removed.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // The template's settings objects are assigned by reference, so afterwards both models
            // hold and raise events from the same DesignSettings and FireSettings instances.
            this.DesignSettings = Model.DesignSettings;
            this.FireSettings = Model.FireSettings;

            foreach (DaldaVo.Library.V3.Models.Loads.LoadCase lc in Model.LoadCases)
            {
                // Example: an existing case "dead" matches a template case "Dead". It keeps its
                // own loads, takes the template's self-weight flag, and is renamed to "Dead".
                DaldaVo.Library.V3.Models.Loads.LoadCase? lcA = this.LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcA == null)
                {
                    lcA = new Loads.LoadCase();
                    // A new case is added before its name is set, so it sits in the collection
                    // briefly with the default name.
                    this.LoadCases.Add(lcA);
                }

                lcA.IncludeSelfWeight = lc.IncludeSelfWeight;
                lcA.Name = lc.Name;
            }

            // Load cases must be merged before any combinations, because the factor loops below
            // look the cases up by name in this model.
            foreach (LoadCombination lc in Model.ULSLoadCombinations)
            {
                LoadCombination? lcA = this.ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcA == null)
                {
                    lcA = new LoadCombination();
                    this.ULSLoadCombinations.Add(lcA);
                }

                lcA.Name = lc.Name;

                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException when no case here has that name. This
                    // happens if a template combination references a case that is missing from the
                    // template's own LoadCases.
                    Loads.LoadCase loadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    // Factor entries are matched by case instance, not by name. Entries that exist
                    // here but not in the template keep their old factors.
                    LoadCaseAndFactor? lcfA = lcA.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfA == null)
                    {
                        lcfA = new LoadCaseAndFactor();
                        lcA.LoadCasesAndFactors.Add(lcfA);
                    }

                    // For a matched entry this reassigns the same instance. For a new entry it
                    // links the case from this model, not the template's.
                    lcfA.LoadCase = loadCase;
                    lcfA.Factor = lcf.Factor;
                }
            }

            foreach (SLSLoadCombination lc in Model.SLSLoadCombinations)
            {
                SLSLoadCombination? lcA = this.SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcA == null)
                {
                    lcA = new SLSLoadCombination();
                    this.SLSLoadCombinations.Add(lcA);
                }

                lcA.Name = lc.Name;

                // SLS combinations also take the template's deflection check flag and limit; the
                // factor merge below is identical to the ULS one.
                lcA.DeflectionCheck = lc.DeflectionCheck;
                lcA.DeflectionLimit = lc.DeflectionLimit;

                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    Loads.LoadCase loadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    LoadCaseAndFactor? lcfA = lcA.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfA == null)
                    {
                        lcfA = new LoadCaseAndFactor();
                        lcA.LoadCasesAndFactors.Add(lcfA);
                    }

                    lcfA.LoadCase = loadCase;
                    lcfA.Factor = lcf.Factor;
                }
            }

            // Fire combinations merge exactly like the ULS list, into their own collection.
            foreach (LoadCombination lc in Model.FireLoadCombinations)
            {
                LoadCombination? lcA = this.FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcA == null)
                {
                    lcA = new LoadCombination();
                    this.FireLoadCombinations.Add(lcA);
                }

                lcA.Name = lc.Name;

                foreach (LoadCaseAndFactor lcf in lc.LoadCasesAndFactors)
                {
                    Loads.LoadCase loadCase = this.LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    LoadCaseAndFactor? lcfA = lcA.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);
                    if (lcfA == null)
                    {
                        lcfA = new LoadCaseAndFactor();
                        lcA.LoadCasesAndFactors.Add(lcfA);
                    }

                    lcfA.LoadCase = loadCase;
                    lcfA.Factor = lcf.Factor;
                }
            }
        }

        /// <summary>
        /// Forwards the child's sender unchanged, so listeners can tell which part of the model
        /// changed.
        /// </summary>
        private void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            this.PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// A load case change is reported twice: once as a general change with the original sender,
        /// and once as LoadCasesChangedEvent with the model as sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            this.PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
