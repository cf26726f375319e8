using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    /// <summary>
    /// data model for concreate rebar reinforcement
    /// </summary>
    internal class ReinforcementMaterial
    {
        /// <summary>
        /// Grade name as stored in the file; nothing here checks it against a catalogue.
        /// </summary>
        public string Name { get; set; }

        public double? YoungsModulus { get; set; }

        public double? YieldStrength { get; set; }

        /// <summary>
        /// type of reinforcement that should be used for simple design
        /// </summary>
        /// <example>ReinforcingBar</example>
        public ReinforcementType? Type { get; set; }
    }
}
