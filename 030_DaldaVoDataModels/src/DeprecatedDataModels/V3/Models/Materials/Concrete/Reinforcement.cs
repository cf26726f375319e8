/*
 * Abstract root of the reinforcement types. Each subclass supplies a Name and announces changes
 * through PropertiesChangedEvent by calling InvokePropertyChanged. JSON goes through
 * ReinforcementConverter.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

/// <summary>
/// Abstract class representing reinforcement in a concrete cross-section.
/// </summary>
[JsonConverter(typeof(ReinforcementConverter))]
internal abstract class Reinforcement
{
    public event EventHandler<EventArgs> PropertiesChangedEvent;

    public abstract string Name { get; }

    protected void InvokePropertyChanged(object sender, EventArgs e)
    {
        // With no subscribers the null-conditional call does nothing.
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
