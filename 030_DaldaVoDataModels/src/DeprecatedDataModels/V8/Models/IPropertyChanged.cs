/*
 * Lets V8 models raise a PropertiesChangedEvent whose plain EventArgs carries no property name.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V8.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
