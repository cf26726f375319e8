/*
 * Declares PropertiesChangedEvent with plain EventArgs, so handlers learn only that a change
 * happened.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
