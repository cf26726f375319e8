/*
 * Lets V7 models raise a PropertiesChangedEvent whose plain EventArgs carries no property name.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Models
{
    internal interface IPropertyChanged
    {
        event EventHandler<EventArgs> PropertiesChangedEvent;
    }
}
