/*
 * Lets V9 models raise a PropertiesChangedEvent whose plain EventArgs carries no property name.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
