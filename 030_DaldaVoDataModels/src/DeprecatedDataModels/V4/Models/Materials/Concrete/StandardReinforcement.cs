/*
 * Provides two fixed reinforcement instances, Y and K, each a single shared static object, and
 * lists them through reflection in GetAll.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace DaldaVo.DataModels.DeprecatedDataModels.V4.Models.Materials.Concrete
{
    /// <summary>
    /// Represents the reinforcement used inside <see cref="ConcreteStrengthClass"/>
    /// </summary>
    [JsonConverter(typeof(JsonConverters.ReinforcementConverter))]
    internal class StandardReinforcement : Reinforcement
    {
        /// <summary>
        /// Gets all standard reinforcements
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<StandardReinforcement> GetAll()
        {
            // Reads every public static field declared on this type, so a new field of another
            // type would make Cast throw when the sequence is enumerated; reflection does not
            // promise declaration order.
            return typeof(StandardReinforcement)
                .GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                .Select(f => f.GetValue(null)).Cast<StandardReinforcement>();
        }

        /// <summary>
        /// Private, so Y and K remain the only instances.
        /// </summary>
        private StandardReinforcement(string name)
        {
            Name = name;
        }

        /// <inheritdoc/>
        public override string Name { get; }

        public static readonly StandardReinforcement Y = new StandardReinforcement("Y");
        public static readonly StandardReinforcement K = new StandardReinforcement("K");
    }
}
