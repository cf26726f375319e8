/*
 * The shared base for timber grades: it gives each a Name and a change event that subclasses
 * raise; with no subscribers, raising it does nothing.
 */
using System;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials;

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
