/*
 * Contract raising PropertiesChangedEvent without any detail of what changed.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V5.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
