/*
 * Models a load spread along a span: a normal load with its eccentricities, plus strong- and
 * weak-axis intensities that vary from a start value to an end value. DistributedLoad holds a
 * DistributedLoadLocation and two DistributedLoadValue objects, subscribes to their change events
 * and forwards them outward with the child as sender. An edit to a start or end value therefore
 * reaches whoever listens on the load. Each child setter swaps subscriptions when a child object
 * is replaced, and IsLoaded decides whether the load contributes anything.
 */
namespace DaldaVo.Library.Models.Loads
{
    public class DistributedLoad
         : IPropertyChanged
    {
        public DistributedLoad()
        {
            // Assigned through the setters so each new child is subscribed. Assigning a different
            // child later, as the factored copies in LoadCaseAndFactor do for Location, unhooks
            // this default instance.
            Location = new DistributedLoadLocation();

            DistributedWeakAxisLoad = new DistributedLoadValue();
            DistributedStrongAxisLoad = new DistributedLoadValue();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        DistributedLoadLocation? _location;
        public DistributedLoadLocation Location
        {
            get 
            {
                if (_location == null) throw new NullReferenceException("Location is not instantiated");

                return _location; 
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                if (value == _location) return;

                // Uses the getter on the old value to unsubscribe before the field changes, so a
                // replaced location no longer forwards events through this load.
                if (_location != null) Location.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _location = value;

                Location.PropertiesChangedEvent += _PropertiesChangedEvent;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _distributedNormalLoad = 0;
        public double DistributedNormalLoad
        {
            get { return _distributedNormalLoad; }
            set
            {
                if (value == DistributedNormalLoad) return;

                // Rejects NaN, negative infinity, double.MaxValue and positive infinity; any other
                // value, including negatives, is accepted.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(DistributedNormalLoad), $"'{value}' is not a valid input for {nameof(DistributedNormalLoad)}");

                _distributedNormalLoad = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _normalloadStrongAxisEccentricity = 0;
        public double NormalloadStrongAxisEccentricity
        {
            get { return _normalloadStrongAxisEccentricity; }
            set
            {
                if (value == NormalloadStrongAxisEccentricity) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(NormalloadStrongAxisEccentricity), $"'{value}' is not a valid input for {nameof(NormalloadStrongAxisEccentricity)}");

                _normalloadStrongAxisEccentricity = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _normalloadWeakAxisEccentricity = 0;
        public double NormalloadWeakAxisEccentricity
        {
            get { return _normalloadWeakAxisEccentricity; }
            set
            {
                if (value == NormalloadWeakAxisEccentricity) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(NormalloadWeakAxisEccentricity), $"'{value}' is not a valid input for {nameof(NormalloadWeakAxisEccentricity)}");

                _normalloadWeakAxisEccentricity = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        DistributedLoadValue? _distributedWeakAxisLoad;
        public DistributedLoadValue DistributedWeakAxisLoad
        {
            get 
            {

                if (_distributedWeakAxisLoad == null) throw new NullReferenceException("DistributedWeakAxisLoad is not instantiated");

                return _distributedWeakAxisLoad; 
            }
            set
            {
                // Reference equality: re-assigning the same value object does nothing and raises
                // no event.
                if (value == _distributedWeakAxisLoad) return;

                if (_distributedWeakAxisLoad != null) DistributedWeakAxisLoad.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _distributedWeakAxisLoad = value;
                DistributedWeakAxisLoad.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        DistributedLoadValue? _distributedStrongAxisLoad;
        public DistributedLoadValue DistributedStrongAxisLoad
        {
            get 
            {
                if (_distributedStrongAxisLoad == null) throw new NullReferenceException("DistributedStrongAxisLoad is not instantiated");

                return _distributedStrongAxisLoad;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                if (value == _distributedStrongAxisLoad) return;

                if (_distributedStrongAxisLoad != null) DistributedStrongAxisLoad.PropertiesChangedEvent -= _PropertiesChangedEvent;

                _distributedStrongAxisLoad = value;
                DistributedStrongAxisLoad.PropertiesChangedEvent += _PropertiesChangedEvent;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        string? _comment;
        public string? Comment
        {
            get { return _comment; }
            set
            {
                if (value == _comment) return;

                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Loaded when any intensity is non-zero and the span has non-zero length. Only inequality
        /// of Start and End is tested, so Start 5 and End 1 counts, while Start 2 and End 2 with
        /// DistributedNormalLoad 3 returns false.
        /// </summary>
        public bool IsLoaded()
        {
            if (DistributedWeakAxisLoad.Start != 0 || DistributedWeakAxisLoad.End != 0
                || DistributedStrongAxisLoad.Start != 0 || DistributedStrongAxisLoad.End != 0
                || DistributedNormalLoad != 0)
                if (Location.Start != Location.End)
                    return true;

            return false;
        }

        /// <summary>
        /// Shared handler for the location and both value objects; it keeps the child as sender.
        /// </summary>
        void _PropertiesChangedEvent(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Start and end positions of the load; raises its own change event, which the owning
    /// DistributedLoad forwards.
    /// </summary>
    public class DistributedLoadLocation
    {
        public DistributedLoadLocation()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        double _end = 0;
        public double End
        {
            get { return _end; }
            set
            {
                if (value == End) return;
                // End rejects NaN, double.MaxValue and positive infinity but accepts negative
                // infinity; no ordering against Start is enforced.
                if (double.IsNaN(value) || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(End), $"'{value}' is not a valid input for {nameof(End)}");

                _end = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _start =0;
        public double Start
        {
            get { return _start; }
            set
            {
                if (value == Start) return;
                // Start rejects NaN and negative infinity only, so double.MaxValue and positive
                // infinity are accepted.
                if (double.IsNaN(value) || value < double.MinValue) throw new ArgumentOutOfRangeException(nameof(Start), $"'{value}' is not a valid input for {nameof(Start)}");

                _start = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Intensity at the two ends of a distributed load; LoadCaseAndFactor scales Start and End
    /// separately.
    /// </summary>
    public class DistributedLoadValue
    {
        public DistributedLoadValue()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        double _start = 0;
        public double Start
        {
            get { return _start; }
            set
            {
                if (value == Start) return;

                // Both extremes are excluded: double.MinValue, double.MaxValue and either infinity
                // throw, as does NaN.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Start), $"'{value}' is not a valid input for {nameof(Start)}");

                _start = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _end = 0;
        public double End
        {
            get { return _end; }
            set
            {
                if (value == End) return;

                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(End), $"'{value}' is not a valid input for {nameof(End)}");
         
                _end = value;

                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
