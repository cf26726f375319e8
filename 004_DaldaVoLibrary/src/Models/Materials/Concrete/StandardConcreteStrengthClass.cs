/*
 * A concrete class chosen by name from a fixed read-only list of codes, defaulting to C30. Both
 * constructors and the serialized Name2 property go through SetName, which checks the name against
 * the list and raises the change event.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DaldaVo.Library.Models.Materials.Concrete;

public class StandardConcreteStrengthClass : ConcreteStrengthClass
{
	public static IEnumerable<string> StanddardConcreteStrengthClasses = new List<string>
	{
		"C12", "C16", "C20", "C25", "C28", "C30", "C32", "C35", "C40", "C45",
		"C50", "C54", "C55", "C58", "C60", "C70", "C80", "C90"
	}.AsReadOnly();

	private string _name = "C30";

	[JsonIgnore]
	public override string Name => this._name;

	/// <summary>
	/// This is serialized under the key "Name", so deserialisation runs SetName and rejects codes
	/// that are not in the list.
	/// </summary>
	[JsonPropertyName("Name")]
	public string Name2
	{
		get
		{
			return this._name;
		}
		set
		{
			this.SetName(value);
		}
	}

	public StandardConcreteStrengthClass()
	{
	}

	public StandardConcreteStrengthClass(string name)
	{
		this.SetName(name);
	}

	public override string ToString()
	{
		return this.Name;
	}

	public void SetName(string name)
	{
		// An unchanged name returns early, with no lookup and no event.
		if (!(name == this.Name))
		{
			if (!StandardConcreteStrengthClass.StanddardConcreteStrengthClasses.Contains(name))
			{
				throw new ArgumentException("'" + name + "' is not a valid input", "name");
			}
			this._name = name;
			base.InvokePropertyChanged(this, EventArgs.Empty);
		}
	}
}
