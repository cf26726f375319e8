/*
 * Base for timber grades: subclasses supply Name and raise the change event through
 * InvokePropertyChanged, because C# lets only the declaring class raise an event; it does nothing
 * when no handler is attached.
 */
using System;
using DaldaVo.DataModels.DeprecatedDataModels.V8.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Timber
{
    [JsonConverter(typeof(TimberGradeConverter))]
    internal abstract class TimberGrade
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;

        public abstract string Name { get; }

        protected void InvokePropertyChanged(object sender, System.EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
