/*
 * Contract exposing PropertiesChangedEvent, which passes empty EventArgs to its handlers.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
