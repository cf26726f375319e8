namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Models.Settings
{
    /// <summary>
    /// Represent a data point
    /// </summary>
    internal class DataPoint : IPropertyChanged
    {
        #region Fields

        private double _location;

        #endregion

        #region Constructors

        /// <summary>
        /// Initalize a data point
        /// </summary>
        public DataPoint()
        {

        }

        /// <summary>
        /// Initalize a data point with location
        /// </summary>
        public DataPoint(double location)
        {
            // Goes through the setter, so a location of zero is accepted silently because it
            // equals the default, while invalid values throw.
            Location = location;
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> PropertiesChangedEvent;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the location
        /// </summary>
        public double Location
        {
            get { return _location; }
            set
            {
                if (value == Location) return;
                // Unlike Support.Location this rejects MinValue itself as well as both infinities
                // and NaN.
                if (double.IsNaN(value) || value <= double.MinValue || value >= double.MaxValue) throw new ArgumentOutOfRangeException(nameof(Location), $"'{value}' is not a valid input for {nameof(Location)}");
                _location = value;
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
