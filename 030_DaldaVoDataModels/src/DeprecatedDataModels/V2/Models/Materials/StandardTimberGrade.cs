/*
 * A fixed catalogue of ten named timber grades, each tied to a TimberType at construction: the C
 * grades are solid timber and the GL grades are glulam. Only this class can create instances,
 * GetAll finds them by reflection, and TimberGradeConverter handles their JSON form.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V2.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V2.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Materials;

[JsonConverter(typeof(TimberGradeConverter))]
internal class StandardTimberGrade : TimberGrade
{
    public static readonly StandardTimberGrade C14 = new(
        "C14",
        TimberType.SolidTimber
    );
    public static readonly StandardTimberGrade C18 = new(
        "C18",
        TimberType.SolidTimber
    );
    public static readonly StandardTimberGrade C24 = new(
        "C24",
        TimberType.SolidTimber
    );
    public static readonly StandardTimberGrade C30 = new(
        "C30",
        TimberType.SolidTimber
    );
    public static readonly StandardTimberGrade GL24c = new(
        "GL24c",
        TimberType.Glulam
    );
    public static readonly StandardTimberGrade GL24h = new(
        "GL24h",
        TimberType.Glulam
    );
    public static readonly StandardTimberGrade GL28c = new(
        "GL28c",
        TimberType.Glulam
    );
    public static readonly StandardTimberGrade GL28h = new(
        "GL28h",
        TimberType.Glulam
    );
    public static readonly StandardTimberGrade GL30c = new(
        "GL30c",
        TimberType.Glulam
    );
    public static readonly StandardTimberGrade GL30h = new(
        "GL30h",
        TimberType.Glulam
    );

    /// <summary>
    /// Only public static fields declared on this type are read, so a field of another type makes
    /// Cast throw, and a second field pointing at an existing grade would list it twice.
    /// </summary>
    public static IEnumerable<StandardTimberGrade> GetAll()
    {
        return typeof(StandardTimberGrade)
            .GetFields(
                BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly
            )
            .Select(f => f.GetValue(null))
            .Cast<StandardTimberGrade>();
    }

    public override string Name { get; }

    /// <summary>
    /// This is read-only and set in the constructor, unlike CustomTimberGrade.Type, so a standard
    /// grade's type cannot change and this class never raises the change event.
    /// </summary>
    public TimberType Type { get; }

    private StandardTimberGrade(string name, TimberType type)
    {
        Name = name;
        Type = type;
    }

    public override string ToString()
    {
        return Name;
    }
}
