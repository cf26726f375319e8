/*
 * Abstract base for steel grades, serialized through SteelGradeConverter; subclasses supply Name
 * and raise PropertiesChangedEvent from their setters through InvokePropertyChanged, which passes
 * the given sender and arguments on unchanged.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Steel
{
    [JsonConverter(typeof(SteelGradeConverter))]
    internal abstract class SteelGrade
    {
        public event EventHandler<EventArgs> PropertiesChangedEvent;
        public abstract string Name { get; }

        protected void InvokePropertyChanged(object sender, System.EventArgs e)
        {
            PropertiesChangedEvent?.Invoke(sender, e);
        }
    }
}
