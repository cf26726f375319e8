using System;

namespace DaldaVo.Library.V5.Models;

/// <summary> Interface for properties changed event </summary>
public interface IPropertyChanged
{
    /// <summary> Occurs when a property changed </summary>
    event EventHandler<EventArgs>? PropertiesChangedEvent;
}
