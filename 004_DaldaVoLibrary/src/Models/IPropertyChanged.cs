/*
 * Declares PropertiesChangedEvent, a nullable event for reporting that properties have changed.
 */
namespace DaldaVo.Library.Models;

public interface IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;
}
