/*
 * Holds a version 4 model's load cases, supports, three groups of load combinations, column
 * properties and four settings objects, and relays change notifications from each of them through
 * model-level events. Every part is set through a property whose setter rejects null, ignores
 * reassignment of the same instance, moves the subscription to the child's PropertiesChangedEvent
 * from the old child to the new one, and then raises PropertiesChangedEvent. Replacing or changing
 * the load case collection also raises LoadCasesChangedEvent. The query methods flatten loads
 * across all load cases or find the extreme locations. LoadTemplate merges settings, load cases
 * and combinations from another model, matching items by case-insensitive name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.LoadCombinations;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Models.ColumnProperties;
using DaldaVo.DataModels.Internals;
using DaldaVo.DataModels.DeprecatedDataModels.V4;
using System.Text.Json;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models
{
    // Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
    using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Loads.LoadCase;
    internal class DaldaVoModel : ISavbleDaldaVoModel
    {

        /// <summary>
        /// Backing fields are filled only through the property setters, starting in the
        /// constructor, so every stored child has the relay subscription attached; the getters
        /// throw while a field is still null.
        /// </summary>
        private LoadCaseCollection _loadCases;
        private SupportCollection _supports;
        private PropertyChangedCollection<LoadCombination> _ulsLoadCombinations;
        private PropertyChangedCollection<SLSLoadCombination> _slsLoadCombinations;
        private PropertyChangedCollection<LoadCombination> _fireLoadCombinations;
        /// <summary>
        /// Backs the ColumnProperties property; the constructor default is a SteelColumnProperties
        /// instance.
        /// </summary>
        private ColumnProperties.ColumnProperties _beamProperties;
        private DesignSettings _designSettings;
        private BucklingSettings _bucklingSettings;
        private DocumentationSettings _documentationSettings;
        private FireSettings _fireSettings;
        /// <summary>
        /// Constant 4 whatever the model holds.
        /// </summary>
        public int Version => 4;



        /// <summary>
        /// Assigns every part through its setter rather than its field, so each new child gets its
        /// change subscription; no handlers can be attached yet, so the events raised here reach no
        /// one.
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
        /// Parameterless entry for System.Text.Json: it builds Eurocode defaults, then deserialized
        /// values go through the same setters, which swap out the defaults and rewire their
        /// subscriptions.
        /// </summary>
        [System.Text.Json.Serialization.JsonConstructor]
        public DaldaVoModel() : this(DesignCode.Eurocode) { }

        /// <summary>
        /// When relayed from a child, the sender is the child that changed; when a part is
        /// replaced, the sender is this model.
        /// </summary>
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        /// <summary>
        /// Raised for replacing the load case collection or for any change it reports; the sender
        /// is always this model.
        /// </summary>
        public event EventHandler<EventArgs>? LoadCasesChangedEvent;


        public LoadCaseCollection LoadCases
        {
            get => _loadCases ?? throw new NullReferenceException("LoadCases is not instantiated");
            // Order matters: reject null before touching state, return early on the same instance
            // so the handler is not attached twice and no event fires, and detach from the old
            // collection (read through the getter while the field still holds it) before
            // overwriting.
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(LoadCases));
                if (ReferenceEquals(value, _loadCases)) return;
                if (_loadCases != null) LoadCases.PropertiesChangedEvent -= LoadCase_PropertiesChangedEvent;

                _loadCases = value;

                LoadCases.PropertiesChangedEvent += LoadCase_PropertiesChangedEvent;

                // LoadCasesChangedEvent fires before PropertiesChangedEvent, so listeners of the
                // first run before general listeners.
                LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }







        public PropertyChangedCollection<LoadCombination> ULSLoadCombinations
        {
            get => _ulsLoadCombinations ?? throw new NullReferenceException("ULSLoadCombinations is not instantiated");
            // Same pattern as LoadCases, but changes are relayed through _PropertiesChangedEvent,
            // so ULS combinations never raise LoadCasesChangedEvent.
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(ULSLoadCombinations));
                if (ReferenceEquals(value, _ulsLoadCombinations)) return;
                if (_ulsLoadCombinations != null) ULSLoadCombinations.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _ulsLoadCombinations = value;

                ULSLoadCombinations.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<SLSLoadCombination> SLSLoadCombinations
        {
            get => _slsLoadCombinations ?? throw new NullReferenceException("SLSLoadCombinations is not instantiated");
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

        public PropertyChangedCollection<LoadCombination> FireLoadCombinations
        {
            get => _fireLoadCombinations ?? throw new NullReferenceException("FireLoadCombinations is not instantiated");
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







        public SupportCollection Supports
        {
            get => _supports ?? throw new NullReferenceException("Supports is not instantiated");
            // Support changes are relayed only as PropertiesChangedEvent, not as
            // LoadCasesChangedEvent.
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


        public ColumnProperties.ColumnProperties ColumnProperties
        {
            get => _beamProperties ?? throw new NullReferenceException("ColumnProperties is not instantiated");
            // Here the null check sits in the assignment itself, after the same-instance check and
            // the unsubscribe step.
            set
            {
                if (ReferenceEquals(value, _beamProperties)) return;
                if (_beamProperties != null) ColumnProperties.PropertiesChangedEvent -= _PropertiesChangedEvent;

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
                // DesignSettings, BucklingSettings, DocumentationSettings and FireSettings all
                // follow this same replace-and-resubscribe pattern.
                if (ReferenceEquals(value, _designSettings)) return;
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
                if (ReferenceEquals(value, _bucklingSettings)) return;
                if (_bucklingSettings != null) BucklingSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _bucklingSettings = value ?? throw new ArgumentNullException(nameof(BucklingSettings));
                BucklingSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public DocumentationSettings DocumentationSettings
        {
            get => _documentationSettings ?? throw new NullReferenceException("DocumentationSettings is not instantiated");
            set
            {
                if (ReferenceEquals(value, _documentationSettings)) return;
                if (_documentationSettings != null) DocumentationSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _documentationSettings = value ?? throw new ArgumentNullException(nameof(DocumentationSettings));

                DocumentationSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public FireSettings FireSettings
        {
            get => _fireSettings ?? throw new NullReferenceException("FireSettings is not instantiated");
            set
            {
                if (ReferenceEquals(value, _fireSettings)) return;
                if (_fireSettings != null) FireSettings.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _fireSettings = value ?? throw new ArgumentNullException(nameof(FireSettings));

                FireSettings.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Builds a new list in the order ULS, SLS, fire, so later edits to the collections do not
        /// show in the result. The SLS items fit into a List&lt;LoadCombination&gt; only because
        /// SLSLoadCombination is a reference type derived from LoadCombination.
        /// </summary>
        public IReadOnlyList<LoadCombination> GetAllLoadCombinations()
        {
            List<LoadCombination> allCombinations = new List<LoadCombination>();
            allCombinations.AddRange(ULSLoadCombinations);
            allCombinations.AddRange(SLSLoadCombinations);
            allCombinations.AddRange(FireLoadCombinations);
            return allCombinations.AsReadOnly();
        }



        /// <summary>
        /// Collects the value from Supports.GetMaxLocation plus every point load location and both
        /// ends of every distributed load across all load cases, then takes the largest. Normal
        /// point loads are not included. Example: supports reporting 6 and a distributed load from
        /// 1 to 7.5 give 7.5.
        /// </summary>
        public double GetMaxLocation()
        {
            List<double> locations = new List<double>();
            // The support extreme is only asked for when supports exist.
            if (Supports.Any()) locations.Add(Supports.GetMaxLocation());

            foreach (var l in LoadCases)
            {
                locations.AddRange(l.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(l.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(l.DistributedLoads.Select(item2 => item2.Location.End));
            }

            // Max on an empty list throws, so a model with no supports and no loads reports 0.
            return (locations.Any() ? locations.Max() : 0);
        }

        /// <summary>
        /// Mirror of GetMaxLocation with Min; with no supports and no loads both methods return 0,
        /// giving a range of 0 to 0.
        /// </summary>
        public double GetMinLocation()
        {
            List<double> locations = new List<double>();
            if (Supports.Any()) locations.Add(Supports.GetMinLocation());

            foreach (var l in LoadCases)
            {
                locations.AddRange(l.PointLoads.Select(item2 => item2.Location));
                locations.AddRange(l.DistributedLoads.Select(item2 => item2.Location.Start));
                locations.AddRange(l.DistributedLoads.Select(item2 => item2.Location.End));
            }

            return (locations.Any() ? locations.Min() : 0);
        }

        /// <summary>
        /// Concatenates each load case's point loads in load case order into a new list. Normal
        /// point loads are kept separate and come from GetNormalPointLoads.
        /// </summary>
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            List<PointLoad> allPointLoads = new List<PointLoad>();
            foreach (var l in LoadCases)
            {
                allPointLoads.AddRange(l.PointLoads);
            }

            return allPointLoads.AsReadOnly();
        }

        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> allNormalPointLoads = new List<NormalPointLoad>();
            foreach (var l in LoadCases)
            {
                allNormalPointLoads.AddRange(l.NormalPointLoads);
            }

            return allNormalPointLoads.AsReadOnly();
        }

        /// <summary>
        /// Returns each distributed load once, in load case order, even though GetMaxLocation and
        /// GetMinLocation read both its start and its end.
        /// </summary>
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> allDistributedLoads = new List<DistributedLoad>();
            foreach (var l in LoadCases)
            {
                allDistributedLoads.AddRange(l.DistributedLoads);
            }

            return allDistributedLoads.AsReadOnly();
        }


        /// <summary>
        /// Merges into this model rather than replacing it. The settings are taken by reference, so
        /// both models then hold and subscribe to the same DesignSettings and FireSettings objects.
        /// Supports, column properties, buckling and documentation settings are left untouched, and
        /// so are the loads inside load cases. Items of this model with no match in the template
        /// are kept.
        /// </summary>
        public void LoadTemplate(DaldaVoModel Model)
        {
            DesignSettings = Model.DesignSettings;
            FireSettings = Model.FireSettings;

            foreach (var lc in Model.LoadCases)
            {
                // Matching ignores case; if several names match, the first one is updated.
                var currentLC = LoadCases.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

                if (currentLC == null)
                {
                    currentLC = new LoadCase();
                    LoadCases.Add(currentLC);
                }

                currentLC.IncludeSelfWeight = lc.IncludeSelfWeight;
                // The name is copied even on a match, so its casing follows the template, e.g.
                // "dead" becomes "Dead".
                currentLC.Name = lc.Name;
                currentLC.Duration = lc.Duration;
                currentLC.Psi2 = lc.Psi2;
            }



            // This must run after the load case merge: each referenced load case is looked up in
            // this model by name, and First throws InvalidOperationException if the template's
            // combination refers to a case whose name is not among the template's LoadCases.
            foreach (var lc in Model.ULSLoadCombinations)
            {
                var currentLC = ULSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

                if (currentLC == null)
                {
                    currentLC = new LoadCombination();
                    ULSLoadCombinations.Add(currentLC);
                }

                currentLC.Name = lc.Name;

                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    // Factors are matched by reference to this model's load case. A matched factor
                    // is overwritten, and factors for load cases absent from the template
                    // combination stay as they were.
                    var exLoadCasesAndFactor = currentLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);

                    if (exLoadCasesAndFactor == null)
                    {
                        exLoadCasesAndFactor = new LoadCaseAndFactor();
                        currentLC.LoadCasesAndFactors.Add(exLoadCasesAndFactor);
                    }


                    exLoadCasesAndFactor.LoadCase = loadCase;
                    exLoadCasesAndFactor.Factor = lcf.Factor;


                }
            }



            // Same merge as for ULS combinations, and it also copies the serviceability checks,
            // limits and Psi2.
            foreach (var lc in Model.SLSLoadCombinations)
            {
                var currentLC = SLSLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

                if (currentLC == null)
                {
                    currentLC = new SLSLoadCombination();
                    SLSLoadCombinations.Add(currentLC);
                }

                currentLC.Name = lc.Name;
                currentLC.DeflectionCheck = lc.DeflectionCheck;
                currentLC.DeflectionLimit = lc.DeflectionLimit;
                currentLC.Psi2 = lc.Psi2;
                currentLC.CrackWidthCheck = lc.CrackWidthCheck;
                currentLC.CrackWidthLimit = lc.CrackWidthLimit;
                currentLC.RelativeStressLimit = lc.RelativeStressLimit;
                currentLC.RelativeStressCheck = lc.RelativeStressCheck;
                currentLC.FinalDeflectionCheck = lc.FinalDeflectionCheck;


                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var exLoadCasesAndFactor = currentLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);

                    if (exLoadCasesAndFactor == null)
                    {
                        exLoadCasesAndFactor = new LoadCaseAndFactor();
                        currentLC.LoadCasesAndFactors.Add(exLoadCasesAndFactor);
                    }


                    exLoadCasesAndFactor.LoadCase = loadCase;
                    exLoadCasesAndFactor.Factor = lcf.Factor;


                }
            }


            // Same merge as for ULS combinations, applied to the fire combinations.
            foreach (var lc in Model.FireLoadCombinations)
            {
                var currentLC = FireLoadCombinations.FirstOrDefault(item => string.Equals(item.Name, lc.Name, StringComparison.OrdinalIgnoreCase));

                if (currentLC == null)
                {
                    currentLC = new LoadCombination();
                    FireLoadCombinations.Add(currentLC);
                }

                currentLC.Name = lc.Name;

                foreach (var lcf in lc.LoadCasesAndFactors)
                {
                    var loadCase = LoadCases.First(item => string.Equals(item.Name, lcf.LoadCase.Name, StringComparison.OrdinalIgnoreCase));

                    var exLoadCasesAndFactor = currentLC.LoadCasesAndFactors.FirstOrDefault(item => item.LoadCase == loadCase);

                    if (exLoadCasesAndFactor == null)
                    {
                        exLoadCasesAndFactor = new LoadCaseAndFactor();
                        currentLC.LoadCasesAndFactors.Add(exLoadCasesAndFactor);
                    }


                    exLoadCasesAndFactor.LoadCase = loadCase;
                    exLoadCasesAndFactor.Factor = lcf.Factor;


                }
            }





            return;
        }





        /// <summary>
        /// Passes the child's sender and arguments through unchanged, so listeners can tell which
        /// part changed.
        /// </summary>
        private void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// A load case change raises PropertiesChangedEvent with the changing sender first, then
        /// LoadCasesChangedEvent with this model as sender.
        /// </summary>
        private void LoadCase_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
            LoadCasesChangedEvent?.Invoke(this, EventArgs.Empty);
        }



    }
}
