/*
 * Abstract base for column section data, serialized through the Material/Value wrapper of
 * ColumnPropertiesConverter; subclasses must call InvokePropertyChanged because C# lets only the
 * declaring class raise an event.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V4.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.ColumnProperties
{
    [JsonConverter(typeof(ColumnPropertiesConverter))]
    internal abstract class ColumnProperties
    {
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        protected void InvokePropertyChanged(object sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }

}
