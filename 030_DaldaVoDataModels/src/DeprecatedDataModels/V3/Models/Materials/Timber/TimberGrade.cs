/*
 * Abstract base for timber grades. Subclasses give a Name and raise PropertiesChangedEvent through
 * InvokePropertyChanged, and TimberGradeConverter handles JSON.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Timber;

[JsonConverter(typeof(TimberGradeConverter))]
internal abstract class TimberGrade
{
    public event EventHandler<EventArgs> PropertiesChangedEvent;

    public abstract string Name { get; }

    protected void InvokePropertyChanged(object sender, EventArgs e)
    {
        PropertiesChangedEvent?.Invoke(sender, e);
    }
}
