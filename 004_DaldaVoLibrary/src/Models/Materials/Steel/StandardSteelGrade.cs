/*
 * A closed set of six named steel grades held in static readonly fields. The private constructor
 * keeps callers from creating more, GetAll lists the grades by reflection, and ToString returns
 * the name.
 */
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace DaldaVo.Library.Models.Materials.Steel;

public class StandardSteelGrade : SteelGrade
{
	public static readonly StandardSteelGrade S235 = new StandardSteelGrade("S235");

	public static readonly StandardSteelGrade S275 = new StandardSteelGrade("S275");

	public static readonly StandardSteelGrade S355 = new StandardSteelGrade("S355");

	public static readonly StandardSteelGrade S420 = new StandardSteelGrade("S420");

	public static readonly StandardSteelGrade S450 = new StandardSteelGrade("S450");

	public static readonly StandardSteelGrade S460 = new StandardSteelGrade("S460");

	public override string Name { get; }

	private StandardSteelGrade(string name)
	{
		Name = name;
	}

	public static IEnumerable<StandardSteelGrade> GetAll()
	{
		// DeclaredOnly limits the search to fields of this class. The field reads and casts run
		// again each time the returned query is enumerated.
		return from f in typeof(StandardSteelGrade).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)
			select f.GetValue(null) into f
			select (StandardSteelGrade)f;
	}

	public override string ToString()
	{
		return Name;
	}
}
