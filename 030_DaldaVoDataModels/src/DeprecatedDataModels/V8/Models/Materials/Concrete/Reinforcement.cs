/*
 * Abstract base for reinforcement materials. The converter attribute routes Reinforcement-typed
 * values through ReinforcementConverter.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Concrete
{
    [JsonConverter(typeof(ReinforcementConverter))]
    internal abstract class Reinforcement
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public abstract string Name { get; }

        /// <summary>
        /// Subclass setters call this so that listeners such as Stirrups see their changes.
        /// </summary>
        protected void InvokePropertyChanged(object sender, System.EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
