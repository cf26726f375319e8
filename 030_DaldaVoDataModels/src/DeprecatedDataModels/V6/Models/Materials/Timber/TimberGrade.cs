/*
 * Abstract base for timber grades. It requires a Name, routes JSON through TimberGradeConverter,
 * and lets subclasses raise PropertiesChangedEvent via InvokePropertyChanged with a sender they
 * choose.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Timber;

[JsonConverter(typeof(TimberGradeConverter))]
internal abstract class TimberGrade
{
    public abstract string Name { get; }

    public event EventHandler<EventArgs>? PropertiesChangedEvent;
    protected void InvokePropertyChanged(object sender, EventArgs e) => PropertiesChangedEvent?.Invoke(sender, e);
}
