/*
 * Abstract base for reinforcement types. It requires a Name, serializes through
 * ReinforcementConverter, and lets subclasses raise PropertiesChangedEvent via
 * InvokePropertyChanged with their own sender and arguments.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

[JsonConverter(typeof(ReinforcementConverter))]
internal abstract class Reinforcement
{
    public abstract string Name { get; }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    protected void InvokePropertyChanged(object sender, EventArgs e) => PropertiesChangedEvent?.Invoke(sender, e);
}
