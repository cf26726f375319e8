/*
 * Describes an axial point load applied at a position along the member, with offsets about the
 * strong and weak axes, and derives the bending moments those offsets create. Every numeric setter
 * rejects NaN and infinite values and raises PropertiesChangedEvent only on a real change. The
 * internal moment methods compute from the current values at call time rather than storing a
 * result.
 */
namespace DaldaVo.Library.Models.Loads
{
    public class NormalPointLoad
         : IPropertyChanged
    {
        public NormalPointLoad()
        {
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        double _location = 0;
        public double Location
        {
            get { return _location; }
            set
            {
                if (value == Location) return;

                // Rejects NaN, negative infinity, double.MaxValue and positive infinity; negative
                // positions are valid.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _normalLoad = 0;
        public double NormalLoad
        {
            get 
            { 
                return _normalLoad; 
            }
            set
            {
                if (value == NormalLoad) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(NormalLoad), $"'{value}' is not a valid input for {nameof(NormalLoad)}");

                _normalLoad = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _strongAxisEccentricity = 0;
        public double StrongAxisEccentricity
        {
            get { return _strongAxisEccentricity; }
            set
            {
                if (value == StrongAxisEccentricity) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StrongAxisEccentricity), $"'{value}' is not a valid input for {nameof(StrongAxisEccentricity)}");

                _strongAxisEccentricity = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _weakAxisEccentricity = 0;
        public double WeakAxisEccentricity
        {
            get { return _weakAxisEccentricity; }
            set
            {
                if (value == WeakAxisEccentricity) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(WeakAxisEccentricity), $"'{value}' is not a valid input for {nameof(WeakAxisEccentricity)}");

                _weakAxisEccentricity = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        string? _comment;
        public string? Comment
        {
            get { return _comment; }
            set
            {
                // Strings compare by value, so setting an equal comment raises no event.
                if (value == _comment) return;

                _comment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The moment is minus eccentricity times load: StrongAxisEccentricity 0.1 with NormalLoad
        /// 200 gives -20. A factored copy scales NormalLoad only, so the moment scales with it.
        /// </summary>
        internal double GetStrongAxisBendingMoment()
        {
            double moment = -StrongAxisEccentricity * NormalLoad;

            return moment;
        }

        /// <summary>
        /// Same sign rule about the weak axis; a zero eccentricity gives a zero moment.
        /// </summary>
        internal double GetWeakAxisBendingMoment()
        {
            double moment = -WeakAxisEccentricity * NormalLoad;

            return moment;
        }

        /// <summary>
        /// Only the axial load counts, so an eccentricity with NormalLoad 0 yields no moment and
        /// the load is reported as unloaded.
        /// </summary>
        public bool IsLoaded()
        {
            if (NormalLoad != 0)
                    return true;

            return false;
        }
    }
}
