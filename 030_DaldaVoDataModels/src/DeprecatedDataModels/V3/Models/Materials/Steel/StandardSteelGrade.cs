/*
 * Named steel grades S235 to S460, held as six shared static instances. The private constructor
 * keeps the set closed, GetAll lists the instances by reflection, and ToString returns the name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Steel;

[JsonConverter(typeof(SteelGradeConverter))]
internal class StandardSteelGrade : SteelGrade
{
    /// <summary>
    /// Static readonly fields provide one shared object per grade. Every reference to S355 is
    /// therefore the same instance, and reference comparison between grades is meaningful.
    /// </summary>
    public static readonly StandardSteelGrade S235 = new("S235");
    public static readonly StandardSteelGrade S275 = new("S275");
    public static readonly StandardSteelGrade S355 = new("S355");
    public static readonly StandardSteelGrade S420 = new("S420");
    public static readonly StandardSteelGrade S450 = new("S450");
    public static readonly StandardSteelGrade S460 = new("S460");

    public static IEnumerable<StandardSteelGrade> GetAll()
    {
        // A public static field of another type declared here would make Cast throw. The field
        // order is not guaranteed.
        return typeof(StandardSteelGrade)
            .GetFields(
                BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly
            )
            .Select(f => f.GetValue(null))
            .Cast<StandardSteelGrade>();
    }

    public override string Name { get; }

    private StandardSteelGrade(string name)
    {
        Name = name;
    }

    public override string ToString()
    {
        return Name;
    }
}
