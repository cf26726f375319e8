/*
 * A named load combination holding a list of case-and-factor pairs, an imperfection type and an
 * optional load duration. Change events from the pair collection are forwarded through this
 * object's PropertiesChangedEvent. The Get methods join each pair's factored load copies into one
 * list. Derived combinations raise the event through InvokePropertiesChanged.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCombinations
{
    internal class LoadCombination : IPropertyChanged
    {
        public LoadCombination()
        {
            // Goes through the setter so the collection's change event is wired to
            // LoadCasesAndFactors_PropertiesChangedEvent.
            LoadCasesAndFactors = new PropertyChangedCollection<LoadCaseAndFactor>();
        }
        public event EventHandler<EventArgs>? PropertiesChangedEvent;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (value == Name) return;
                // Unlike LoadCase.Name, this setter has no rollback and no uniqueness check; any
                // non-empty string is kept.
                if (string.IsNullOrEmpty(value)) throw new ArgumentNullException("Name");
                _name = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<LoadCaseAndFactor> LoadCasesAndFactors
        {
            get
            {
                if (_loadCasesAndFactors == null) throw new NullReferenceException("LoadCasesAndFactors is not instantiated");
                return _loadCasesAndFactors;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("LoadCasesAndFactors");
                if (ReferenceEquals(value, _loadCasesAndFactors)) return;
                // Detaches from the old collection before swapping so it stops forwarding into
                // this combination; the reference check above prevents a double subscription.
                if (_loadCasesAndFactors != null) LoadCasesAndFactors.PropertiesChangedEvent -= LoadCasesAndFactors_PropertiesChangedEvent;
                _loadCasesAndFactors = value;
                LoadCasesAndFactors.PropertiesChangedEvent += LoadCasesAndFactors_PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public ImperfectionType Imperfection
        {
            get
            {
                return _imperfection;
            }
            set
            {
                if (value == Imperfection) return;
                _imperfection = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public LoadDuration? LoadDuration
        {
            get
            {
                return _loadDuration;
            }
            set
            {
                // Nullable comparison: null to null counts as unchanged, while null to a value
                // counts as a change.
                if (value == _loadDuration) return;
                _loadDuration = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private string _name = "Load combination 1";
        private ImperfectionType _imperfection = ImperfectionType.StrongAxis;
        private PropertyChangedCollection<LoadCaseAndFactor> _loadCasesAndFactors;
        public LoadDuration? _loadDuration;
        public bool IsLoaded()
        {
            // True when at least one pair has a loaded case and a non-zero factor; an empty
            // combination is unloaded.
            if (LoadCasesAndFactors.Any(item => item.IsLoaded())) return true;
            return false;
        }
        public IReadOnlyList<PointLoad> GetPointLoads()
        {
            // Results follow pair order, and a case listed twice contributes its loads twice.
            // Example: case A with one point load, paired with factors 1.35 and 1.5, yields two
            // point loads.
            List<PointLoad> loads = new List<PointLoad>();
            foreach (var loadcase in LoadCasesAndFactors)
            {
                loads.AddRange(loadcase.GetPointLoads());
            }
            return loads.AsReadOnly();
        }
        public IReadOnlyList<NormalPointLoad> GetNormalPointLoads()
        {
            List<NormalPointLoad> loads = new List<NormalPointLoad>();
            foreach (var loadcase in LoadCasesAndFactors)
            {
                loads.AddRange(loadcase.GetNormalPointLoads());
            }
            return loads.AsReadOnly();
        }
        public IReadOnlyList<DistributedLoad> GetDistributedLoads()
        {
            List<DistributedLoad> loads = new List<DistributedLoad>();
            foreach (var loadcase in LoadCasesAndFactors)
            {
                loads.AddRange(loadcase.GetDistributedLoads());
            }
            return loads.AsReadOnly();
        }
        /// <summary>
        /// C# events can only be raised from their declaring class, so subclasses such as
        /// SLSLoadCombination call this instead.
        /// </summary>
        protected void InvokePropertiesChanged(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
        private void LoadCasesAndFactors_PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
