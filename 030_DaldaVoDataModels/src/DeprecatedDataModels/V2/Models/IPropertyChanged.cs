/*
 * Declares PropertiesChangedEvent, whose EventArgs carries no change detail.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
