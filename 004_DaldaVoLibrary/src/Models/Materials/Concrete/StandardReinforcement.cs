/*
 * A fixed set of named reinforcement instances exposed as static fields. The private constructor
 * prevents any other instances, and GetAll finds the instances through reflection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace DaldaVo.Library.Models.Materials.Concrete;

public class StandardReinforcement : Reinforcement
{
	public static readonly StandardReinforcement Y = new StandardReinforcement("Y - 550");

	public static readonly StandardReinforcement K = new StandardReinforcement("K - 500");

	public static readonly StandardReinforcement K500C = new StandardReinforcement("K500C-T");

	public static readonly StandardReinforcement K600B = new StandardReinforcement("K600B-T");

	public override string Name { get; }

	private StandardReinforcement(string name)
	{
		Name = name;
	}

	/// <summary>
	/// Reads every public static field declared on this type and casts its value, so a public
	/// static field of another type would make the cast throw during enumeration.
	/// </summary>
	public static IEnumerable<StandardReinforcement> GetAll()
	{
		return from f in typeof(StandardReinforcement).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)
			select f.GetValue(null) into f
			select (StandardReinforcement)f;
	}
}
