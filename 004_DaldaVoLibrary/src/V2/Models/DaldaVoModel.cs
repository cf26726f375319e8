/*
 * Holds one beam model: its load cases, supports, ULS, SLS and fire load combination lists, beam
 * properties and four settings objects. Change notifications from all of these are turned into a
 * single model-level PropertiesChangedEvent. Each property setter rejects null and returns early
 * when given the instance it already holds. Otherwise it moves the change subscription from the
 * old child to the new one and then raises the model event, and load case changes also raise
 * LoadCasesChangedEvent. The query methods flatten the nested collections into new read-only lists
 * or reduce load and support positions to one extreme value. LoadTemplate merges load cases,
 * combinations and two settings objects from another model by case-insensitive name.
 */
using DaldaVo.Library.V2.Enums;
using DaldaVo.Library.V2.Models;
using DaldaVo.Library.V2.Models.BeamProperties;
using DaldaVo.Library.V2.Models.Loads;
using DaldaVo.Library.V2.Models.LoadCombinations;
using DaldaVo.Library.V2.Models.Settings;
using DaldaVo.Library.V2.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Library.V2.Models
{
    /// <summary>
    /// Represents a Daldavo model with load cases, support conditions load combinations and detailed settings
    /// </summary>
    public class DaldaVoModel : ISaveableDaldaVoModel

    {
        /// <summary>
        /// Get-only with an initializer, so it stays 2 for the whole life of the instance.
        /// </summary>
        public int Version { get; } = 2;

        #region Fields

        /// <summary>
        /// Every constructor fills all of these through the property setters, and every setter
        /// refuses null, so none of them is null once construction finishes.
        /// </summary>
        private LoadCaseCollection _loadCases;
        private SupportCollection _supports;
        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
        /// <summary>
        /// SLS combinations are held in their own list type; LoadTemplate copies their
        /// DeflectionCheck and DeflectionLimit on top of the names and factors it copies for the
        /// other two lists.
        /// </summary>
        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;
        private BeamProperties.BeamProperties _beamProperties;
        private DesignSettings _designSettings;
        private BucklingSettings _bucklingSettings;
        private DocumentationSettings _documentationSettings;
        private FireSettings _fireSettings;

        #endregion Fields
        #region Constructor
        /// <summary>

        /// Initializes a new instance of <see cref="DaldaVoModel"/> with the specified design code.
        /// </summary>
        /// <param name="designCode">The design code to use when <see cref="DaldaVo.Library.V2.Models.Settings.DesignSettings.SafetyFactors"/> are set to null.</param>
        public DaldaVoModel(DesignCode designCode)
        {
            // Each assignment runs through its setter, which subscribes this model to the new
            // child. The PropertiesChangedEvent each setter raises here reaches nobody, because no
            // handler can be attached before the constructor returns.
            LoadCases = new();
            Supports = new();
            ULSLoadCombinations = new();
            SLSLoadCombinations = new();
            FireLoadCombinations = new();
            // Only the design settings receive the design code; every other child starts from its
            // parameterless constructor.
            DesignSettings = new(designCode);
            FireSettings = new();
            // A new model starts with SteelBeamProperties, a BeamProperties subtype; a different
            // subtype can be assigned later through the setter.
            BeamProperties = new SteelBeamProperties();
            BucklingSettings = new BucklingSettings();
            DocumentationSettings = new DocumentationSettings();
        }

        /// <summary>
        /// Marked for System.Text.Json, which builds the model with this Eurocode default and then
        /// assigns JSON values through the public setters. Deserialized children therefore get the
        /// same event wiring as children assigned in code.
        /// </summary>
        [System.Text.Json.Serialization.JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode)
        {

        }
        #endregion Constructor
        #region Events
        /// <summary>
        /// Occurs when properties of this instance change.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Occurs when the collection of load cases changes.
        /// </summary>
        public event EventHandler<EventArgs> LoadCasesChangedEvent;
        #endregion Events

        #region Properties
        /// <summary>
        /// Gets or sets the collection of load cases.
        /// </summary>
        /// <exception cref="System.NullReferenceException">LoadCases is not instantiated</exception>
        public LoadCaseCollection LoadCases
        {
            // The getter throws NullReferenceException instead of returning null; all the other
            // child properties use the same getter pattern.
            get
            {
                if (_loadCases == null)
                    throw new NullReferenceException("LoadCases is not instantiated");
                else
                    return _loadCases;
            }
            set
            {
                // Null is rejected before anything changes. Assigning the instance already held
                // returns early, so the handler is not subscribed twice and no change event fires.
                if (value == null)
                    throw new ArgumentNullException(nameof(LoadCases));
                else if (ReferenceEquals(value, _loadCases))
                    return;

                // Detach from the outgoing collection first so its later changes stop reaching
                // this model; the getter still returns the old field here because the assignment
                // has not happened yet.
                if (_loadCases != null) LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

                _loadCases = value;

                // This collection is routed to LoadCase_PropertiesChangedEvent rather than the
                // common forwarder, so edits inside it also raise LoadCasesChangedEvent.
                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

                // Replacing the whole collection raises LoadCasesChangedEvent before
                // PropertiesChangedEvent, both with this model as sender.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the load combinations applicable to ULS (Ultimate Limit State).
        /// </summary>
        /// <exception cref="System.NullReferenceException">ULSLoadCombinations is not instantiated</exception>
        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get
            {
                if (_ulsLoadCombinations == null)
                    throw new NullReferenceException("ULSLoadCombinations is not instantiated");
                else
                    return _ulsLoadCombinations;
            }
            set
            {
                // Same replace pattern as LoadCases, but ULS changes only raise
                // PropertiesChangedEvent, through the shared forwarder.
                if (value == null)
                    throw new ArgumentNullException(nameof(ULSLoadCombinations));
                else if (ReferenceEquals(value, _ulsLoadCombinations))
                    return;

                if (_ulsLoadCombinations != null) ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _ulsLoadCombinations = value;

                ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the load combinations applicable to SLS (Serviceability Limit State).
        /// </summary>
        /// <exception cref="System.NullReferenceException">SLSLoadCombinations is not instantiated</exception>
        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get
            {
                if (_slsLoadCombinations == null)
                    throw new NullReferenceException("SLSLoadCombinations is not instantiated");
                else
                    return _slsLoadCombinations;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(SLSLoadCombinations));
                else if (ReferenceEquals(value, _slsLoadCombinations))
                    return;

                if (_slsLoadCombinations != null) SLSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _slsLoadCombinations = value;

                SLSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the load combinations applicable to fire situtations.
        /// </summary>
        /// <exception cref="System.NullReferenceException">FireLoadCombinations is not instantiated</exception>
        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get
            {
                if (_fireLoadCombinations == null)
                    throw new NullReferenceException("FireLoadCombinations is not instantiated");
                else
                    return _fireLoadCombinations;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(FireLoadCombinations));
                else if (ReferenceEquals(value, _fireLoadCombinations))
                    return;

                if (_fireLoadCombinations != null) FireLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _fireLoadCombinations = value;

                FireLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the collection of support conditions for the model/pier.
        /// </summary>
        /// <remarks>The supports must be exist between the minimum and maximum positions of the <see cref="LoadCases"/> collection</remarks>
        /// <exception cref="System.NullReferenceException">Supports is not instantiated</exception>
        public SupportCollection Supports
        {
            get
            {
                if (_supports == null)
                    throw new NullReferenceException("Supports is not instantiated");
                else
                    return _supports;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(Supports));
                else if (ReferenceEquals(value, _supports))
                    return;

                // Support changes reach the model only through the common forwarder, so they never
                // raise LoadCasesChangedEvent, even though GetMaxLocation and GetMinLocation read
                // supports as well as loads.
                if (_supports != null) Supports.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _supports = value;

                Supports.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Gets or sets the beam properties of the column
        /// </summary>
        /// <exception cref="System.NullReferenceException">BeamProperties is not instantiated</exception>
        /// <exception cref="System.ArgumentNullException">BeamProperties</exception>
        public BeamProperties.BeamProperties BeamProperties
        {
            get
            {
                if (_beamProperties == null)
                    throw new NullReferenceException("BeamProperties is not instantiated");
                else
                    return _beamProperties;
            }
            set
            {
                // Re-assigning the instance already held returns before any unsubscribe or event;
                // the null check comes later, in the assignment.
                if (ReferenceEquals(value, _beamProperties))
                    return;

                if (_beamProperties != null) BeamProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _beamProperties = value ?? throw new ArgumentNullException(nameof(BeamProperties));

                BeamProperties.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Gets or sets the design settings.
        /// </summary>
        /// <exception cref="System.NullReferenceException">DesignSettings is not instantiated</exception>
        /// <exception cref="System.ArgumentNullException">DesignSettings</exception>
        public DesignSettings DesignSettings
        {
            get
            {
                if (_designSettings == null)
                    throw new NullReferenceException("DesignSettings is not instantiated");
                else
                    return _designSettings;
            }
            set
            {
                if (ReferenceEquals(value, _designSettings))
                    return;

                if (_designSettings != null) DesignSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _designSettings = value ?? throw new ArgumentNullException(nameof(DesignSettings));

                DesignSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Gets or sets the buckling settings
        /// </summary>
        /// <exception cref="System.NullReferenceException">BucklingSettings is not instantiated</exception>
        /// <exception cref="System.ArgumentNullException">DesignSettings</exception>
        public BucklingSettings BucklingSettings
        {
            get
            {
                if (_bucklingSettings == null)
                    throw new NullReferenceException("BucklingSettings is not instantiated");
                else
                    return _bucklingSettings;
            }
            set
            {
                if (ReferenceEquals(value, _bucklingSettings))
                    return;

                if (_bucklingSettings != null) BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));

                BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the documentation settings.
        /// </summary>
        /// <exception cref="System.NullReferenceException">DocumentationSettings is not instantiated</exception>
        /// <exception cref="System.ArgumentNullException">DocumentationSettings</exception>
        public DocumentationSettings DocumentationSettings
        {
            get
            {
                if (_documentationSettings == null)
                    throw new NullReferenceException("DocumentationSettings is not instantiated");
                else
                    return _documentationSettings;
            }
            set
            {
                if (ReferenceEquals(value, _documentationSettings))
                    return;

                if (_documentationSettings != null) DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

                DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Gets or sets the fire settings.
        /// </summary>
        /// <exception cref="System.NullReferenceException">FireSettings is not instantiated</exception>
        /// <exception cref="System.ArgumentNullException">FireSettings</exception>
        public FireSettings FireSettings
        {
            get
            {
                if (_fireSettings == null)
                    throw new NullReferenceException("FireSettings is not instantiated");
                else
                    return _fireSettings;
            }
            set
            {
                if (ReferenceEquals(value, _fireSettings))
                    return;

                if (_fireSettings != null) FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

                FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a read-only collection of all the load combinations.
        /// </summary>
        /// <returns>
        /// A read-only collection of all the load combinations.
        /// </returns>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            // Builds a fresh list on every call, so the returned view is a snapshot: combinations
            // added or removed later are not reflected, though the combination objects in it are
            // the same ones the model holds.
            List<LoadCombination> TempList = new List<LoadCombination>();

            TempList.AddRange(ULSLoadCombinations);
            // SLS combinations fit into a LoadCombination list, so SLSLoadCombination derives from
            // LoadCombination; the result lists ULS first, then SLS, then fire.
            TempList.AddRange(SLSLoadCombinations);
            TempList.AddRange(FireLoadCombinations);
            return TempList.AsReadOnly();
        }

        /// <summary>
        /// Returns the maximum equivalent y-axis position of the loads/supports in the model/pier.
        /// </summary>
        /// <returns>The maximum equivalent y-axis position.</returns>
        public double GetMaxLocation()
        {
            // Gathers candidate positions from the supports' own maximum, every point load
            // position, and both ends of every distributed load. Example: supports reporting 6, a
            // point load at 4 and a distributed load from 2 to 8 give 8.
            List<double> locations = new List<double>();
            // The supports collection is only asked for its maximum when it holds at least one
            // support.
            if (Supports.Any())
                locations.Add(Supports.GetMaxLocation());
            foreach (var load in LoadCases)
            {
                locations.AddRange(load.PointLoads.Select(item2 => item2.Location));
                // Start and end are both added, so a distributed load sets the extreme whichever
                // of its two ends lies further out.
                locations.AddRange(load.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(load.DistributedLoads.Select(item2 => item2.Location.End));
            }
            // With no supports and no loads the result is 0, the same value a real position of 0
            // would give.
            if (locations.Any())
                return locations.Max();
            else
                return 0;
        }

        /// <summary>
        /// Returns the minimum equivalent x-axis position of the loads/supports in in the model/pier.
        /// </summary>
        /// <returns>The minimum equivalent x-axis position.</returns>
        public double GetMinLocation()
        {
            // Mirrors GetMaxLocation using the supports' minimum and Min. Example: supports
            // reporting 1, a point load at 4 and a distributed load from 2 to 8 give 1.
            List<double> locations = new List<double>();
            if (Supports.Any())
                locations.Add(Supports.GetMinLocation());
            foreach (var load in LoadCases)
            {
                locations.AddRange(load.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(load.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(load.DistributedLoads.Select(item2 => item2.Location.End));
            }
            // For a model with no supports and no loads, this and GetMaxLocation both return 0.
            if (locations.Any())
                return locations.Min();
            else
                return 0;
        }
        /// <summary>
        /// Returns a read only collection of point loads inside <see cref="LoadCases"/>.
        /// </summary>
        /// <returns> a read only collection of point loads inside <see cref="LoadCases"/>.</returns>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            // Concatenates the point loads of every load case in collection order into a new list,
            // so later edits to the cases do not show in the returned view.
            List<PointLoad> TempList = new List<PointLoad>();
            foreach (var PointLoads in LoadCases)
            {
                TempList.AddRange(PointLoads.PointLoads);
            }
            return TempList.AsReadOnly();
        }

        /// <summary>
        /// Returns a read only collection of distributed loads inside <see cref="LoadCases"/>.
        /// </summary>
        /// <returns> a read only collection of distributed loads inside <see cref="LoadCases"/>.
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            // Same flattening as GetPointLoads, applied to distributed loads.
            List<DistributedLoad> TempList = new List<DistributedLoad>();
            foreach (var Loads in LoadCases)
            {
                TempList.AddRange(Loads.DistributedLoads);
            }
            return TempList.AsReadOnly();
        }
        /// <summary>
        /// Updates <see cref="LoadCases"/>, <see cref="ULSLoadCombinations"/>, <see cref="SLSLoadCombinations"/> and <see cref="FireLoadCombinations"/> inside this instance based on another <see cref="DaldaVoModel"/>.
        /// </summary>
        /// <param name="Model"><see cref="DaldaVoModel"/> to use as a state used to instance is updated.</param>
        public void LoadTemplate(DaldaVoModel Model)
        {
            // The settings are taken by reference, not copied. Afterwards both models hold the
            // same DesignSettings and FireSettings instances, and each model's setter has
            // subscribed it to them, so changes they report reach both models.
            this.DesignSettings = Model.DesignSettings;
            this.FireSettings = Model.FireSettings;

            // Load cases are merged before any combination, because the combination loops below
            // find each factor's load case by name in this model's LoadCases.
            foreach (var lc in Model.LoadCases)
            {
                // Matching ignores case; if two local cases differ only by case, the first one in
                // the collection is updated. Local cases absent from the template are kept, so the
                // merge never removes anything.
                LoadCase? lcInstance = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcInstance == null)
                {
                    // A missing case is added empty and filled in afterwards; only
                    // IncludeSelfWeight and the name come from the template, not its point or
                    // distributed loads.
                    lcInstance = new LoadCase();
                    this.LoadCases.Add(lcInstance);
                }
                lcInstance.IncludeSelfWeight = lc.IncludeSelfWeight;
                // The template's spelling wins, so a local case named dead becomes Dead when the
                // template spells it that way.
                lcInstance.Name = lc.Name;
            }
            // Example: a local ULS combination ULS1 with Dead × 1.35, merged with a template
            // combination uls1 with Dead × 1.2 and Live × 1.5, leaves one combination named uls1
            // with Dead at 1.2 and a new Live entry at 1.5. Factors for load cases the template
            // does not list are kept.
            foreach (var lc in Model.ULSLoadCombinations)
            {
                LoadCombination? lcInstance = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcInstance == null)
                {
                    lcInstance = new LoadCombination();
                    this.ULSLoadCombinations.Add(lcInstance);
                }
                lcInstance.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    // First throws InvalidOperationException when no local load case has the name.
                    // After the loop above, this happens only when a template combination refers
                    // to a load case missing from the template's own LoadCases.
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    // Existing factor entries are matched by reference to the local load case
                    // rather than by name, so each entry points at this model's object and never
                    // at the template's.
                    LoadCaseAndFactor? lcfInstance = lcInstance.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
                    if (lcfInstance == null)
                    {
                        lcfInstance = new LoadCaseAndFactor();
                        lcInstance.LoadCasesAndFactors.Add(lcfInstance);
                    }
                    // Assigning LoadCase here also binds a freshly created entry to the local case
                    // before its factor is copied.
                    lcfInstance.LoadCase = loadCase;
                    lcfInstance.Factor = lcf.Factor;
                }
            }
            foreach (var lc in Model.SLSLoadCombinations)
            {
                SLSLoadCombination? lcInstance = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcInstance == null)
                {
                    lcInstance = new SLSLoadCombination();
                    this.SLSLoadCombinations.Add(lcInstance);
                }
                lcInstance.Name = lc.Name;
                // Apart from these two deflection values, the SLS loop matches the ULS loop step
                // for step.
                lcInstance.DeflectionCheck = lc.DeflectionCheck;
                lcInstance.DeflectionLimit = lc.DeflectionLimit;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => String.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    LoadCaseAndFactor? lcfInstance = lcInstance.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
                    if (lcfInstance == null)
                    {
                        lcfInstance = new LoadCaseAndFactor();
                        lcInstance.LoadCasesAndFactors.Add(lcfInstance);
                    }
                    lcfInstance.LoadCase = loadCase;
                    lcfInstance.Factor = lcf.Factor;
                }
            }
            // Fire combinations use the same name-then-reference matching as the ULS loop and
            // carry only the name and factors.
            foreach (var lc in Model.FireLoadCombinations)
            {
                LoadCombination? lcInstance = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));
                if (lcInstance == null)
                {
                    lcInstance = new LoadCombination();
                    this.FireLoadCombinations.Add(lcInstance);
                }
                lcInstance.Name = lc.Name;
                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));
                    LoadCaseAndFactor? lcfInstance = lcInstance.LoadCasesAndFactors.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCase));
                    if (lcfInstance == null)
                    {
                        lcfInstance = new LoadCaseAndFactor();
                        lcInstance.LoadCasesAndFactors.Add(lcfInstance);
                    }
                    lcfInstance.LoadCase = loadCase;
                    lcfInstance.Factor = lcf.Factor;
                }
            }
        }



        #endregion Methods

        #region "Private methods"

        /// <summary>
        /// Handles the PropertiesChangedEvent event.
        /// </summary>
        /// <param name="sender">Object that rasied the even.</param>
        /// <param name="e">Additional arguments.</param>
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            // Passes the sender it received on unchanged instead of substituting this model, so
            // PropertiesChangedEvent subscribers may see a child collection or settings object as
            // sender.
            PropertiesChangedEvent?.Invoke(sender, e);
        }
        /// <summary>
        /// Handles the PropertiesChangedEvent event.
        /// </summary>
        /// <param name="sender">Object that rasied the even.</param>
        /// <param name="e">Additional arguments.</param>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            // Load case edits raise PropertiesChangedEvent first, with the forwarded sender, then
            // LoadCasesChangedEvent with this model as sender, the reverse of the order used by
            // the LoadCases setter.
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }



        #endregion "Private methodss"
    }
}
