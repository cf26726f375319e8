/*
 * A closed catalogue of named timber grades, each pairing a name with a timber type. There are
 * four solid timber grades, nine glulam grades and two LVL grades, all created once as static
 * readonly fields through a private constructor. GetAll enumerates them by reflection, and
 * ToString returns the name.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Reflection;

namespace DaldaVo.Library.Models.Materials.Timber;

public class StandardTimberGrade : TimberGrade
{
	/// <summary>
	/// These instances are built during static initialisation, before GetAll can be called.
	/// </summary>
	public static readonly StandardTimberGrade C14 = new StandardTimberGrade("C14", DaldaVo.Library.Models.Enums.TimberType.SolidTimber);

	public static readonly StandardTimberGrade C18 = new StandardTimberGrade("C18", DaldaVo.Library.Models.Enums.TimberType.SolidTimber);

	public static readonly StandardTimberGrade C24 = new StandardTimberGrade("C24", DaldaVo.Library.Models.Enums.TimberType.SolidTimber);

	public static readonly StandardTimberGrade C30 = new StandardTimberGrade("C30", DaldaVo.Library.Models.Enums.TimberType.SolidTimber);

	public static readonly StandardTimberGrade GL24c = new StandardTimberGrade("GL24c", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL24h = new StandardTimberGrade("GL24h", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL28c = new StandardTimberGrade("GL28c", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL28h = new StandardTimberGrade("GL28h", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL28cs = new StandardTimberGrade("GL28cs", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL30c = new StandardTimberGrade("GL30c", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL30h = new StandardTimberGrade("GL30h", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL32c = new StandardTimberGrade("GL32c", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade GL32h = new StandardTimberGrade("GL32h", DaldaVo.Library.Models.Enums.TimberType.Glulam);

	public static readonly StandardTimberGrade LVL35P = new StandardTimberGrade("LVL35P", DaldaVo.Library.Models.Enums.TimberType.LVL);

	public static readonly StandardTimberGrade LVL48P = new StandardTimberGrade("LVL48P", DaldaVo.Library.Models.Enums.TimberType.LVL);

	/// <summary>
	/// Name and Type are both get-only and are set in the constructor, so a grade never changes and
	/// never raises the inherited change event.
	/// </summary>
	public override string Name { get; }

	public DaldaVo.Library.Models.Enums.TimberType Type { get; }

	private StandardTimberGrade(string name, DaldaVo.Library.Models.Enums.TimberType type)
	{
		Name = name;
		Type = type;
	}

	public static IEnumerable<StandardTimberGrade> GetAll()
	{
		// Reflection picks up every public static field declared here, so adding a grade only
		// needs a new field. The order follows GetFields, which is not guaranteed to match
		// declaration order.
		return from f in typeof(StandardTimberGrade).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly)
			select f.GetValue(null) into f
			select (StandardTimberGrade)f;
	}

	/// <summary>
	/// Returns only the name, so GL24c and GL24h print differently but the timber type is not
	/// shown.
	/// </summary>
	public override string ToString()
	{
		return Name;
	}
}
