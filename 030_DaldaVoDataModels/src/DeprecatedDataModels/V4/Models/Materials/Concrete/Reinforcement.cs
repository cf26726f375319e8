using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// base class for all reinforcement
    /// </summary>
    [JsonConverter(typeof(JsonConverters.ReinforcementConverter))]
    internal abstract class Reinforcement
    {
        /// <summary>
        /// The name of the reinforcement
        /// </summary>
        public abstract string Name { get; }
        /// <summary>
        /// Raised when any of the values on the material changes
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Raises PropertiesChangedEvent with the caller's sender, and does nothing when no handler
        /// is attached.
        /// </summary>
        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
