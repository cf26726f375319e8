/*
 * Holds one load case: a name, a load group, three collections of loads and a self-weight flag.
 * Every setter ignores an assignment equal to the current value, rejects null and then raises
 * PropertiesChangedEvent. Changes inside the load group or the collections are forwarded through
 * the same event with their original sender, so one subscription on a LoadCase sees all of them.
 * Replacing a child first detaches the handler from the old one, so the old child's later changes
 * no longer reach this case.
 */
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Loads;
using System;
using System.Linq;

namespace DaldaVo.Library.Models.LoadCases
{
    public class LoadCase : IPropertyChanged
    {
        private LoadGroup _loadGroup;
        /// <summary>
        /// Initialises the load group and collections through their setters so that each gets the
        /// forwarding handler attached; no outside subscriber exists yet, so the events raised here
        /// go nowhere.
        /// </summary>
        public LoadCase()
        {
            LoadGroup = new LoadGroup();
            PointLoads = new PropertyChangedCollection<PointLoad>();
            NormalPointLoads = new PropertyChangedCollection<NormalPointLoad>();
            DistributedLoads = new PropertyChangedCollection<DistributedLoad>();
        }

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #region Properties
        private string _name = "Load case 1";
        public string Name
        {
            get => _name;
            set
            {
                if (value == this.Name)
                    return;
                // An empty name throws ArgumentNullException just as a null one does.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException(nameof(this.Name));
                string oldName = _name;
                _name = value;
                // If any subscriber throws, for example a collection rejecting a name that now
                // clashes, the old name is restored before the exception is rethrown, so the
                // rename either completes or leaves the case as it was.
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

        public LoadGroup LoadGroup
        {
            get => _loadGroup ?? throw new NullReferenceException($"{nameof(this.LoadGroup)} is not instantiated");
            set
            {
                ArgumentNullException.ThrowIfNull(value, nameof(value));
                // LoadGroup defines no equality operator, so this check only skips reassigning the
                // very same instance.
                if (value == _loadGroup)
                    return;
                // Unsubscribe before replacing the group; otherwise the old group would keep
                // raising this case's event.
                if (_loadGroup != null)
                    this.LoadGroup.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _loadGroup = value;
                this.LoadGroup.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Off by default, so a new load case counts as loaded only once loads are added or this
        /// flag is set.
        /// </summary>
        private bool _includeSelfWeight = false;
        private PropertyChangedCollection<PointLoad> _pointLoads;
        public PropertyChangedCollection<PointLoad> PointLoads
        {
            get => _pointLoads ?? throw new NullReferenceException($"{nameof(this.PointLoads)} is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(this.PointLoads));
                if (value == this._pointLoads)
                    return;
                if (_pointLoads != null)
                    this.PointLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _pointLoads = value;
                this.PointLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<DistributedLoad> _distributedLoads;
        public PropertyChangedCollection<DistributedLoad> DistributedLoads
        {
            get => _distributedLoads ?? throw new NullReferenceException($"{nameof(this.DistributedLoads)} is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(this.DistributedLoads));
                if (value == _distributedLoads)
                    return;
                if (_distributedLoads != null)
                    this.DistributedLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _distributedLoads = value;
                this.DistributedLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        private PropertyChangedCollection<NormalPointLoad> _normalPointLoads;
        public PropertyChangedCollection<NormalPointLoad> NormalPointLoads
        {
            get => _normalPointLoads ?? throw new NullReferenceException($"{nameof(this.NormalPointLoads)} is not instantiated");
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(this.NormalPointLoads));
                if (value == _normalPointLoads)
                    return;
                if (_normalPointLoads != null)
                    this.NormalPointLoads.PropertiesChangedEvent -= _PropertiesChangedEvent;
                _normalPointLoads = value;
                this.NormalPointLoads.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool IncludeSelfWeight
        {
            get => _includeSelfWeight;
            set
            {
                if (value == this.IncludeSelfWeight)
                    return;
                _includeSelfWeight = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        public bool IsLoaded()
        {
            // True as soon as any load in any of the three collections reports itself loaded, or
            // self weight is included; empty collections with IncludeSelfWeight false give false.
            if (this.PointLoads.Any(item => item.IsLoaded()) || this.DistributedLoads.Any(item => item.IsLoaded()) || this.NormalPointLoads.Any(item => item.IsLoaded()) || this.IncludeSelfWeight)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Passes the original sender on, so subscribers see which child changed rather than this
        /// load case.
        /// </summary>
        private void _PropertiesChangedEvent(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
