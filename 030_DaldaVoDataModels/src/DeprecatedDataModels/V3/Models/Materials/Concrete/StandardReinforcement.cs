/*
 * Closed set of reinforcement kinds, Y and K, held as shared static instances. The private
 * constructor prevents any others from being created outside the class, and GetAll enumerates the
 * two by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using DaldaVo.DataModels.DeprecatedDataModels.V3.JsonConverters;

namespace DaldaVo.DataModels.DeprecatedDataModels.V3.Models.Materials.Concrete;

[JsonConverter(typeof(ReinforcementConverter))]
internal class StandardReinforcement : Reinforcement
{
    public static readonly StandardReinforcement Y = new("Y");
    public static readonly StandardReinforcement K = new("K");

    public static IEnumerable<StandardReinforcement> GetAll()
    {
        // Reflects over the public static fields declared here, so each call yields the same two
        // shared objects. Reflection does not promise their order.
        return typeof(StandardReinforcement)
            .GetFields(
                BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly
            )
            .Select(f => f.GetValue(null))
            .Cast<StandardReinforcement>();
    }

    public override string Name { get; }

    private StandardReinforcement(string name)
    {
        Name = name;
    }
}
