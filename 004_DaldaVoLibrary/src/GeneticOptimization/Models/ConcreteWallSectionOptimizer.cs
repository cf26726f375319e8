/*
 * Wall variant of the section optimizer. Genes pick thickness, strength class, net count, and
 * primary and optional secondary bar sizes and spacings, and ConcreteWallFactory turns them into
 * ConcreteWallProperties. Quantities are for a strip one metre wide, so steel follows from bar
 * area per spacing and concrete from thickness times length. Walls report no stirrups and no bar
 * count, so the layup objective reduces to longitudinal steel.
 */
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Factories;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.GeneticOptimization.Models
{
    public class ConcreteWallSectionOptimizer : ConcreteColumnSectionOptimizer
    {
        public List<double> pThickness { get; init; } = [0.250];


        public List<int> pNumberOfRebarNet { get; init; } = [1, 2];

        public List<double> pPrimaryRebarSize { get; init; } = [.008, .010, .012, .014, .016, .020];
        public List<double> pPrimaryRebarSpacing { get; init; } = [.05, .1, .15, .20, .25, .30, .35, .40];
        public List<double?> pSecondaryRebarSize { get; init; } = [null, .008, .010, .012, .014, .016, .020];
        public List<double?> pSecondarySpacing { get; init; } = [null, .05, .1, .15, .20, .25, .30, .35, .40];

        public ConcreteWallSectionOptimizer(DaldaVoModel daldaVoModel, OptimizeMethod optimizeMethod) : base(daldaVoModel, optimizeMethod)
        {
        }

        /// <summary>
        /// Entry order fixes the gene positions in the collection handed to ConcreteWallFactory.
        /// </summary>
        public override ParameterCollection GetParameters()
        {
            ParameterCollection parameters = new ParameterCollection
            {
                new Parameter(pThickness),
                new Parameter(pConcreteStrengths),
                new Parameter(pNumberOfRebarNet),
                new Parameter(pPrimaryRebarSize),
                new Parameter(pPrimaryRebarSpacing),
                new Parameter(pSecondaryRebarSize),
                new Parameter(pSecondarySpacing)
            };
            return parameters;
        }

        public override ConcreteColumnProperties ConvertToConcreteColumn(ParameterCollection parameters)
        {
            return ConcreteWallFactory.GetConcreteColumn(parameters, AggregateSize, ConcreteCover, LongitudinalReinforcement, CustomConcreteStrengthClass);
        }

        protected override double GetLengthRebars(ConcreteColumnProperties concreteColumn)
        {
            return GetLengthRebars((concreteColumn as ConcreteWallProperties).Cover);
        }

        /// <summary>
        /// Steel volume per metre of wall is bar length times two times bar area over spacing.
        /// Example: 0.010 bars at 0.15 give 5.24e-4 m² per metre, doubled to 1.05e-3, and times
        /// 2.96 m of bar that is about 3.1e-3 m³. The argument must be a ConcreteWallProperties, or
        /// the cast yields null and the primary net access throws.
        /// </summary>
        protected override double GetAsFromLongitudinalRebars(double lengthRebars, ConcreteColumnProperties concreteColumn1)
        {
            ConcreteWallProperties? concreteColumn = concreteColumn1 as ConcreteWallProperties;
            
            double AsFromLongitudinalRebars =
            lengthRebars *
            2 *
            (GetAs(concreteColumn.PrimaryRebarNet.Diameter) /
            concreteColumn.PrimaryRebarNet.Spacing);
            // The secondary net adds steel the same way, but only when the section has one.
            if (concreteColumn?.SecondaryRebarNet != null)
            {
                AsFromLongitudinalRebars +=
                lengthRebars *
                2 *
                (GetAs(concreteColumn.SecondaryRebarNet.Diameter) /
                concreteColumn.SecondaryRebarNet.Spacing);
            }
            return AsFromLongitudinalRebars;
        }

        /// <summary>
        /// Zero here removes stirrup steel from every objective.
        /// </summary>
        protected override double GetAsStirrup(ConcreteColumnProperties concreteColumn)
        {
            return 0;
        }

        /// <summary>
        /// Zero makes the bar-count term of the layup objective vanish.
        /// </summary>
        protected override int GetNumberOfRebars(ConcreteColumnProperties concreteColumn)
        {
            return 0;
        }

        /// <summary>
        /// Largest size among the non-null secondary and the primary candidates, 0.020 with the
        /// defaults; Max throws if both lists hold no size.
        /// </summary>
        protected override double FindMaxRebarSize()
        {
            IEnumerable<double> allSizes = pSecondaryRebarSize.Where(item => item.HasValue).Cast<double>().Concat(pPrimaryRebarSize);
            return allSizes.Max();
        }

        /// <summary>
        /// Volume of a one-metre strip is thickness × 1 × member length, e.g. 0.250 × 3.0 = 0.75
        /// m³.
        /// </summary>
        protected override double GetConcreteVolume(ConcreteColumnProperties concreteColumn1)
        {
            ConcreteWallProperties? concreteColumn = concreteColumn1 as ConcreteWallProperties;
            double concreteVolume = concreteColumn.Thickness * 1 * GetLength();
           
            return concreteVolume;
        }

        /// <summary>
        /// Walls report only the steel mass, since they have no bar or stirrup counts.
        /// </summary>
        protected override string OptimizeForAsPlusLayupMessage(ConcreteColumnProperties concreteColumn, double ReinforcementInkg)
        {
            string OkMessage =
                $"Reinforcement: {ReinforcementInkg.ToString("N0")} kg";
            return OkMessage;
        }
    }
}
