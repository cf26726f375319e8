/*
 * Abstract base for steel grades. It requires a Name, routes JSON through SteelGradeConverter, and
 * lets subclasses raise PropertiesChangedEvent via InvokePropertyChanged.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Steel;

[JsonConverter(typeof(SteelGradeConverter))]
internal abstract class SteelGrade
{
    public abstract string Name { get; }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    protected void InvokePropertyChanged(object sender, EventArgs e) => PropertiesChangedEvent?.Invoke(sender, e);
}
