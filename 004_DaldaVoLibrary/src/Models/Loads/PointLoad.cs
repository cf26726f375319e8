/*
 * Represents a concentrated action at one position along the member: a load and a moment about
 * each of the strong and weak axes. Each numeric setter skips unchanged values, rejects NaN and
 * infinite input, and raises PropertiesChangedEvent for owners to listen to. LoadCaseAndFactor
 * builds scaled copies of this type by multiplying all four load and moment values by its factor.
 */
namespace DaldaVo.Library.Models.Loads
{
    public class PointLoad
         : IPropertyChanged
    {
        public PointLoad()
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

                // NaN, negative infinity, double.MaxValue and positive infinity throw; any other
                // position, including a negative one, is stored.
                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");

                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _strongAxisLoad = 0;
        public double StrongAxisLoad
        {
            get { return _strongAxisLoad; }
            set
            {
                // The equality shortcut runs first, so re-assigning the current value raises no
                // event. NaN never equals anything, so it falls through to the check below.
                if (value == StrongAxisLoad) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StrongAxisLoad), $"'{value}' is not a valid input for {nameof(StrongAxisLoad)}");

                _strongAxisLoad = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _weakAxisLoad = 0;
        public double WeakAxisLoad
        {
            get { return _weakAxisLoad; }
            set
            {
                if (value == WeakAxisLoad) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(WeakAxisLoad), $"'{value}' is not a valid input for {nameof(WeakAxisLoad)}");

                _weakAxisLoad = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _strongAxisMoment = 0;
        public double StrongAxisMoment
        {
            get { return _strongAxisMoment; }
            set
            {
                if (value == StrongAxisMoment) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(StrongAxisMoment), $"'{value}' is not a valid input for {nameof(StrongAxisMoment)}");

                _strongAxisMoment = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        double _weakAxisMoment = 0;
        public double WeakAxisMoment
        {
            get { return _weakAxisMoment; }
            set
            {
                if (value == WeakAxisMoment) return;

                if (double.IsNaN(value) || value < double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(WeakAxisMoment), $"'{value}' is not a valid input for {nameof(WeakAxisMoment)}");

                _weakAxisMoment = value;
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
        /// Loaded when any of the four load or moment values is non-zero. Location is ignored, so a
        /// load with all zeros is unloaded at any position.
        /// </summary>
        public bool IsLoaded()
        {
            if (StrongAxisLoad != 0 || WeakAxisLoad != 0
                || StrongAxisMoment != 0 || WeakAxisMoment != 0)
                    return true;

            return false;
        }
    }
}
