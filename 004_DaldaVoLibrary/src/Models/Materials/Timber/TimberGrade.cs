/*
 * Base for timber grades: subclasses supply Name and call InvokePropertyChanged to raise
 * PropertiesChangedEvent after a value changes.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Timber;

public abstract class TimberGrade
{
	public abstract string Name { get; }

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	protected void InvokePropertyChanged(object sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}
}
