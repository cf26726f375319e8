/*
 * Fixed catalogue of ten timber grades, each a static instance pairing a name with a TimberType.
 * The four C grades are SolidTimber and the six GL grades are Glulam. The private constructor sets
 * both values once, so instances cannot change and never raise the inherited
 * PropertiesChangedEvent.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Timber;

[JsonConverter(typeof(JsonConverters.TimberGradeConverter))]
internal class StandardTimberGrade : TimberGrade
{
    public static readonly StandardTimberGrade C14 = new("C14", TimberType.SolidTimber);

    public static readonly StandardTimberGrade C18 = new("C18", TimberType.SolidTimber);

    public static readonly StandardTimberGrade C24 = new("C24", TimberType.SolidTimber);

    public static readonly StandardTimberGrade C30 = new("C30", TimberType.SolidTimber);


    public static readonly StandardTimberGrade GL24c = new("GL24c", TimberType.Glulam);

    public static readonly StandardTimberGrade GL24h = new("GL24h", TimberType.Glulam);

    public static readonly StandardTimberGrade GL28c = new("GL28c", TimberType.Glulam);

    public static readonly StandardTimberGrade GL28h = new("GL28h", TimberType.Glulam);

    public static readonly StandardTimberGrade GL30c = new("GL30c", TimberType.Glulam);

    public static readonly StandardTimberGrade GL30h = new("GL30h", TimberType.Glulam);


    /// <summary>
    /// GetAll reflects over every public static field declared here and casts it, so a new field of
    /// another type would make enumeration throw. Field order from reflection is not guaranteed.
    /// </summary>
    public static IEnumerable<StandardTimberGrade> GetAll() => typeof(StandardTimberGrade).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly).Select(f => f.GetValue(null)).Cast<StandardTimberGrade>();

    private StandardTimberGrade(string name, TimberType type)
    {
        Name = name;
        Type = type;
    }

    public override string Name { get; }

    /// <summary>
    /// Read-only, unlike CustomTimberGrade.Type, which can be changed.
    /// </summary>
    public TimberType Type { get; }

    public override string ToString() => Name;
}
