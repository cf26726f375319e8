/*
 * Base for steel grades: subclasses supply Name and raise PropertiesChangedEvent through
 * InvokePropertyChanged when a value changes.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Steel;

public abstract class SteelGrade
{
	public abstract string Name { get; }

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	protected void InvokePropertyChanged(object sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}
}
