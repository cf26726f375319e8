/*
 * Holds the results of one named load case. These are the sectional forces and the support
 * reactions, each given as both first order and second order values.
 */
using System.Collections.Generic;

namespace DaldaVo.DataModels.Results.Models
{
    public class LoadCaseResult
    {
        public string Name { get; set; }

        public IEnumerable<SectionalForceResult> FirstOrderSectionalForces { get; set; }

        public IEnumerable<ReactionResult> FirstOrderReactions { get; set; }

        public IEnumerable<SectionalForceResult> SecondOrderSectionalForces { get; set; }

        public IEnumerable<ReactionResult> SecondOrderReactions { get; set; }
    }
}
