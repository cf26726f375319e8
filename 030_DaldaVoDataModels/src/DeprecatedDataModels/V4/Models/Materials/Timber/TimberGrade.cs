using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Timber
{
    /// <summary>
    /// Represents a timber material, containing all the neccesary information for a <see cref="ISection{TMaterial}"/> to perform structural calculations
    /// </summary>
    [JsonConverter(typeof(JsonConverters.TimberGradeConverter))]
    internal abstract class TimberGrade
    {
        /// <summary>
        /// The name of the timber grade
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Raised when either of the timber properties changes its value.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Invokes the <see cref="PropertiesChangedEvent"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            // Does nothing when no handler is attached. The sender is passed through rather than
            // fixed to this, so subclasses choose it.
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
