/*
 * The shared base for standard and custom steel grades: it gives each a Name and a change event
 * that subclasses raise through InvokePropertyChanged.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials
{
    [JsonConverter(typeof(SteelGradeConverter))]
    internal abstract class SteelGrade
    {
        public abstract string Name { get; }
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        protected void InvokePropertyChanged(object? sender, EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
