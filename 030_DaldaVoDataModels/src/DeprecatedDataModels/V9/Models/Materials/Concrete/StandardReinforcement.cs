/*
 * A closed set of named reinforcement kinds: the private constructor allows only the static
 * instances Y and K, and GetAll collects them by reflection over the public static fields declared
 * on this type.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V9.JsonConverters;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V9.Models.Materials.Concrete
{
    [JsonConverter(typeof(ReinforcementConverter))]
    internal class StandardReinforcement : Reinforcement
    {
        public override string Name { get; }
        public static IEnumerable<StandardReinforcement> GetAll()
        {
            // Every public static field declared here must hold a StandardReinforcement or Cast
            // throws InvalidCastException, and reflection does not guarantee the order of the
            // returned fields.
            return typeof(StandardReinforcement)
                .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(f => f.GetValue(null))
                .Cast<StandardReinforcement>();
        }

        private StandardReinforcement(string name)
        {
            Name = name;
        }

        public static readonly StandardReinforcement Y = new StandardReinforcement("Y");
        public static readonly StandardReinforcement K = new StandardReinforcement("K");
    }
}
