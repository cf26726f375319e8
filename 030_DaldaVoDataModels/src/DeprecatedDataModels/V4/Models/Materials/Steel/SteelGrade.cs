using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Enums;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Steel
{
    /// <summary>
    /// Representes a Steel type, containing all the neccesary information for a <see cref="ISection{TMaterial}"/> with a steel colored reinforcement arrgement to function
    /// </summary>
    [JsonConverter(typeof(JsonConverters.SteelGradeConverter))]
    internal abstract class SteelGrade
    {
        /// <summary>
        /// The name of the steel grade
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Raised when any of the steel properties changes its value.
        /// </summary>
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        /// <summary>
        /// Invokes the <see cref="PropertiesChangedEvent"/>.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            // Does nothing when no handler is attached. The shown subclasses always pass this and
            // EventArgs.Empty.
            PropertiesChangedEvent?.Invoke(sender, e);
        }

    }
}
