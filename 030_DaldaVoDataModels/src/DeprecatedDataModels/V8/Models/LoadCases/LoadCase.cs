/*
 * Models a load case and a collection of load cases whose names are unique regardless of case.
 * Each LoadCase subscribes to its LoadGroup and to its three load collections and re-raises their
 * change events, so an edit anywhere below a case surfaces as that case's PropertiesChangedEvent.
 * LoadCaseCollection checks name uniqueness in Add and again in its Item_PropertiesChangedEvent
 * override, and throws to reject a clash. LoadCase.Name rolls itself back when a subscriber
 * throws. The collection also builds the list of load groups a case may be given, mixing groups
 * already in use with fresh ones.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases
{
    internal class LoadCase : IPropertyChanged
    {
        /// <summary>
        /// Assigning through the setters rather than the fields connects each child's change event
        /// to _PropertiesChangedEvent; nobody has subscribed to this case yet, so the events raised
        /// here reach no one.
        /// </summary>
        public LoadCase()
        {
            LoadGroup = new LoadGroup();
            PointLoads = new PropertyChangedCollection<PointLoad>();
            NormalPointLoads = new PropertyChangedCollection<NormalPointLoad>();
            DistributedLoads = new PropertyChangedCollection<DistributedLoad>();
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
                if (string.IsNullOrEmpty(value)) throw new ArgumentNullException("Name");
                string oldName = _name;
                _name = value;
                // A subscriber may throw to reject the new name, for example a duplicate-name
                // check. The old value is restored before rethrowing, so the case never keeps a
                // rejected name.
                try
                {
                    PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
                }
                catch
                {
                    _name = oldName;
                    throw;
                }
            }
        }
        /// <summary>
        /// A group may be shared by several cases, because GetByName and GetLoadGroupOptions hand
        /// out groups already in use; an edit to a shared group then raises PropertiesChangedEvent
        /// on every case that holds it.
        /// </summary>
        public LoadGroup LoadGroup
        {
            get
            {
                if (_loadGroup == null) throw new NullReferenceException("LoadGroup is not instantiated");
                return _loadGroup;
            }
            set
            {
                ArgumentNullException.ThrowIfNull(value, nameof(value));
                if (ReferenceEquals(value, _loadGroup)) return;
                // Order matters here: detach from the old group before swapping so it stops
                // forwarding into this case, then attach to the new one and announce the change.
                // The reference check above keeps a reassignment of the same object from
                // subscribing twice.
                if (_loadGroup != null) LoadGroup.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _loadGroup = value;
                LoadGroup.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<PointLoad> PointLoads
        {
            get
            {
                if (_pointLoads == null) throw new NullReferenceException("PointLoads is not instantiated");
                return _pointLoads;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("PointLoads");
                if (ReferenceEquals(value, _pointLoads)) return;
                // Same detach, swap, attach and notify order as LoadGroup; DistributedLoads and
                // NormalPointLoads follow it too.
                if (_pointLoads != null) PointLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _pointLoads = value;
                PointLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public PropertyChangedCollection<DistributedLoad> DistributedLoads
        {
            get
            {
                if (_distributedLoads == null) throw new NullReferenceException("DistributedLoads is not instantiated");
                return _distributedLoads;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("DistributedLoads");
                if (ReferenceEquals(value, _distributedLoads)) return;
                if (_distributedLoads != null) DistributedLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _distributedLoads = value;
                DistributedLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public PropertyChangedCollection<NormalPointLoad> NormalPointLoads
        {
            get
            {
                if (_normalPointLoads == null) throw new NullReferenceException("NormalPointLoads is not instantiated");
                return _normalPointLoads;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("NormalPointLoads");
                if (ReferenceEquals(value, _normalPointLoads)) return;
                if (_normalPointLoads != null) NormalPointLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _normalPointLoads = value;
                NormalPointLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool IncludeSelfWeight
        {
            get
            {
                return _includeSelfWeight;
            }
            set
            {
                if (value == IncludeSelfWeight) return;
                _includeSelfWeight = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private string _name = "Load case 1";
        private LoadGroup _loadGroup;
        private PropertyChangedCollection<PointLoad> _pointLoads;
        private PropertyChangedCollection<DistributedLoad> _distributedLoads;
        private PropertyChangedCollection<NormalPointLoad> _normalPointLoads;
        private bool _includeSelfWeight = false;
        public bool IsLoaded()
        {
            // A case counts as loaded if any single load reports IsLoaded or self-weight is
            // included, so empty collections with IncludeSelfWeight true still return true.
            if (!PointLoads.Any(item => item.IsLoaded()) && !DistributedLoads.Any(item => item.IsLoaded()) && !NormalPointLoads.Any(item => item.IsLoaded()) && IncludeSelfWeight == false) return false;
            return true;
        }
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            // Passes on the original sender rather than this, so listeners can tell which child
            // changed.
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
    internal class LoadCaseCollection : PropertyChangedCollection<LoadCase>
    {
        public LoadCaseCollection() { }
        public LoadCaseCollection(IEnumerable<LoadCase> loadCases) : base(loadCases) { }
        /// <summary>
        /// An empty or null name returns the first case; any other name is matched ignoring case.
        /// When nothing is found, a new case is created and added, so this never returns null but
        /// can grow the collection.
        /// </summary>
        public LoadCase GetByName(string loadCaseName)
        {
            LoadCase? loadCase;
            if (String.IsNullOrEmpty(loadCaseName))
            {
                loadCase = this.FirstOrDefault();
            }
            else
            {
                loadCase = this.FirstOrDefault(item => String.Equals(item.Name, loadCaseName, StringComparison.OrdinalIgnoreCase));
            }

            if (loadCase == null)
            {
                if (String.IsNullOrEmpty(loadCaseName))
                {
                    loadCase = new LoadCase();
                }
                else
                {
                    // A new named case gets the first PermanentLoad option: the first permanent
                    // group already used by a case, or a fresh group if none is used. Add cannot
                    // fail on the name here, because the lookup ignoring case has just found no
                    // match.
                    loadCase = new LoadCase()
                    {
                        Name = loadCaseName,
                        LoadGroup = GetLoadGroupOptions().First(item => item.Type == LoadGroupType.PermanentLoad)
                    };
                }
                Add(loadCase);
            }
            return loadCase;
        }
        public LoadGroup GetLoadGroupByType(LoadGroupType loadGrouptype)
        {
            var loadGroups = GetLoadGroupOptions();
            // Last takes the final option of that type. For SnowLoad and VariableLoad that is
            // always the fresh group appended after the existing ones; for other types it is the
            // last group in use, or a new one if none is.
            return loadGroups.Last(item => item.Type == loadGrouptype);
        }
        /// <summary>
        /// LoadGroup defines no equality, so Distinct drops only repeated references, and two cases
        /// sharing one group list it once. Groups are output type by type in enum order, existing
        /// ones first.
        /// </summary>
        public IEnumerable<LoadGroup> GetLoadGroupOptions()
        {
            List<LoadGroup> loadGroupsDistinct = new List<LoadGroup>();
            List<LoadGroup> loadGroups = new List<LoadGroup>(this.Select(item => item.LoadGroup).Distinct());
            foreach (var type in Enum.GetValues(typeof(LoadGroupType)))
            {
                foreach (var duplicate in loadGroups.Where(item => item.Type == (LoadGroupType)type))
                {
                    loadGroupsDistinct.Add(duplicate);
                }
                // SnowLoad and VariableLoad always get an extra fresh group, so a case can take an
                // independent one; other types get a new group only when none is in use. Example:
                // permanent group P and variable group V in use give P, then V followed by a new
                // variable group, plus a new snow group.
                if ((LoadGroupType)type == LoadGroupType.SnowLoad || (LoadGroupType)type == LoadGroupType.VariableLoad || !loadGroupsDistinct.Any(item => item.Type == (LoadGroupType)type)) 
                {
                    LoadGroup loadGroup = new LoadGroup() { Type = (LoadGroupType)type };
                    loadGroupsDistinct.Add(loadGroup);
                }
            }
            return loadGroupsDistinct.AsReadOnly();
        }
        public override void Add(LoadCase loadCase)
        {
            if (loadCase == null) throw new ArgumentNullException("loadCase");
            // Names are compared ignoring case, so "Case 1" and "CASE 1" clash. The null check
            // comes first because the lambda reads loadCase.Name.
            if (this.Any(loadcase => String.Equals(loadCase.Name, loadcase.Name, StringComparison.OrdinalIgnoreCase))) throw new Exception("Another load case with the same name already exists");
            base.Add(loadCase);
        }
        protected override void Item_PropertiesChangedEvent(object sender, EventArgs e)
        {
            // Any item change re-checks every pair of names, which is O(n²) in the number of
            // cases. Throwing before the base call keeps the event from spreading any further.
            for (int i = 0; i < Count; i++)
            {
                for (int j = i + 1; j < Count; j++)
                {
                    if (String.Equals(this[i].Name, this[j].Name, StringComparison.OrdinalIgnoreCase)) throw new Exception("Two are more loadcases has the same name");
                }
            }
            base.Item_PropertiesChangedEvent(sender, e);
        }
    }
}
