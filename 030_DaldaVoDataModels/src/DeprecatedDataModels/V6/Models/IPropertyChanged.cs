/*
 * Lets V6 models raise a PropertiesChangedEvent whose plain EventArgs carries no property name.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
