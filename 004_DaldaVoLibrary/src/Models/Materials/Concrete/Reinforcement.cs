/*
 * Base for reinforcement materials: subclasses supply Name and raise PropertiesChangedEvent
 * through InvokePropertyChanged, which Stirrups forwards.
 */
using System;
namespace DaldaVo.Library.Models.Materials.Concrete;

public abstract class Reinforcement
{
	public abstract string Name { get; }

	public event EventHandler<EventArgs>? PropertiesChangedEvent;

	protected void InvokePropertyChanged(object sender, EventArgs e)
	{
		this.PropertiesChangedEvent?.Invoke(sender, e);
	}
}
