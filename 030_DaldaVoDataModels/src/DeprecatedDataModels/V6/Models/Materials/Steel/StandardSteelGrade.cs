/*
 * Fixed catalogue of six named steel grades, S235 to S460, each a static instance built by the
 * private constructor, so no others can exist. GetAll reflects over the public static fields
 * declared on this type and casts each value, so every such field must hold a StandardSteelGrade.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Steel;

[JsonConverter(typeof(SteelGradeConverter))]
internal class StandardSteelGrade : SteelGrade
{
    public static readonly StandardSteelGrade S235 = new("S235");

    public static readonly StandardSteelGrade S275 = new("S275");

    public static readonly StandardSteelGrade S355 = new ("S355");

    public static readonly StandardSteelGrade S420 = new("S420");

    public static readonly StandardSteelGrade S450 = new("S450");

    public static readonly StandardSteelGrade S460 = new("S460");


    /// <summary>
    /// GetFields does not guarantee declaration order, so the order of the returned sequence is not
    /// fixed.
    /// </summary>
    public static IEnumerable<StandardSteelGrade> GetAll() => typeof(StandardSteelGrade).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly).Select(f => f.GetValue(null)).Cast<StandardSteelGrade>();

    private StandardSteelGrade(string name)
    {
        Name = name;
    }

    public override string Name { get; }

    public override string ToString() => Name;
}
