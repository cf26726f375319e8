/*
 * Fixed set of two reinforcement names, Y and K, exposed as static instances. The private
 * constructor prevents any other instances. GetAll collects them by reflecting over the public
 * static fields declared here, so any such field added must be of this type or the Cast throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V6.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V6.Models.Materials.Concrete;

[JsonConverter(typeof(ReinforcementConverter))]
internal class StandardReinforcement : Reinforcement
{
    public static readonly StandardReinforcement Y = new("Y");

    public static readonly StandardReinforcement K = new("K");

    public static IEnumerable<StandardReinforcement> GetAll() => typeof(StandardReinforcement).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly).Select(f => f.GetValue(null)).Cast<StandardReinforcement>();

    private StandardReinforcement(string name)
    {
        Name = name;
    }

    public override string Name { get; }
}
