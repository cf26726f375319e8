/*
 * Rectangular column variant of the section optimizer. Ten candidate lists cover section size,
 * strength class, stirrup size and spacing, and bar sizes and counts for corners, top/bottom and
 * sides, and RectangularConcreteColumnFactory turns a gene collection into
 * RectangularConcreteColumnProperties. The quantity hooks cast back to that type and delegate to
 * private overloads. These count four corner bars, two faces each of side and top/bottom bars, and
 * closed stirrups along the member length. Concrete volume is width × depth × length.
 */
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Factories;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;

namespace DaldaVo.Library.GeneticOptimization.Models
{
    public class RectangularConcreteSectionOptimizer : ConcreteColumnSectionOptimizer
    {

        public List<double> pWidths { get; init; } = [0.250];
        public List<double> pHeights { get; init; } = [0.300];
        public List<double> pStirrupSize { get; init; } = [0.006, 0.008];
        /// <summary>
        /// Spacings from 0.500 down to 0.050 in 0.010 steps, built when each instance is created.
        /// </summary>
        public List<double> pStirrupSpacing { get; init; } = GetStirrupSpacingOptions();
        public List<double> pCornerSize { get; init; } = [0.008, 0.010, 0.012, 0.014, 0.016, 0.020];
        public List<double> pTopBottomSize { get; init; } = [0.008, 0.010, 0.012, 0.014, 0.016, 0.020];
        public List<double> pSidesSize { get; init; } = [0.008, 0.010, 0.012, 0.014, 0.016, 0.020];
        public List<int> pNumberOfTopBottomRebars { get; init; } = [2, 3, 4, 5];
        public List<int> pNumberOfSidesRebars { get; init; } = [2, 3, 4, 5];

        public RectangularConcreteSectionOptimizer(DaldaVoModel daldaVoModel, OptimizeMethod optimizeMethod) : base(daldaVoModel, optimizeMethod)
        {

        }

        /// <summary>
        /// Entry order fixes the gene positions in the collection handed to
        /// RectangularConcreteColumnFactory.
        /// </summary>
        public override ParameterCollection GetParameters()
        {
            ParameterCollection parameters = new ParameterCollection
            {
                new Parameter(pWidths),
                new Parameter(pHeights),
                new Parameter(pConcreteStrengths),
                new Parameter(pStirrupSize),
                new Parameter(pStirrupSpacing),
                new Parameter(pCornerSize),
                new Parameter(pTopBottomSize),
                new Parameter(pSidesSize),
                new Parameter(pNumberOfTopBottomRebars),
                new Parameter(pNumberOfSidesRebars)
            };
            return parameters;
        }

        public override ConcreteColumnProperties ConvertToConcreteColumn(ParameterCollection parameters)
        {
            return RectangularConcreteColumnFactory.GetConcreteColumn(parameters, AggregateSize, ConcreteCover, LongitudinalReinforcement, StirrupReinforcement, CustomConcreteStrengthClass);
        }

        /// <summary>
        /// The as-expression has the static type RectangularConcreteColumnProperties, so this calls
        /// the private overload rather than recursing.
        /// </summary>
        protected override double GetAsStirrup(ConcreteColumnProperties concreteColumn)
        {
            return GetAsStirrup(concreteColumn as RectangularConcreteColumnProperties);
        }
        protected override int GetNumberOfRebars(ConcreteColumnProperties concreteColumn)
        {
            RectangularConcreteColumnProperties? concreteColumn1 = concreteColumn as RectangularConcreteColumnProperties;
            // Side and top/bottom bars on two faces each plus four corners; 0 when the cast fails,
            // for a non-rectangular section.
            int NumberOfRebars = (concreteColumn1?.NumberOfSideRebars + concreteColumn1?.NumberOfTopAndBottomRebars) * 2 + 4 ?? 0;
            return NumberOfRebars;
        }

        /// <summary>
        /// Largest longitudinal candidate size, with stirrup sizes excluded; 0.020 with the
        /// defaults. The layup objective uses it for every candidate.
        /// </summary>
        protected override double FindMaxRebarSize()
        {
            
            IEnumerable<double> allSizes = pSidesSize.Concat(pCornerSize).Concat(pTopBottomSize);
            return allSizes.Max();
        }

        protected override double GetLengthRebars(ConcreteColumnProperties concreteColumn)
        {
            return GetLengthRebars((concreteColumn as RectangularConcreteColumnProperties).Cover);
        }

        protected override double GetAsFromLongitudinalRebars(double lengthRebars, ConcreteColumnProperties concreteColumn)
        {
            // The cast picks the private overload by its more specific parameter type.
            return GetAsFromLongitudinalRebars(lengthRebars, concreteColumn as RectangularConcreteColumnProperties);
        }

        /// <summary>
        /// Closed stirrup perimeter inside the cover on all four sides, plus 0.050 extra. Example:
        /// 0.250 × 0.300 with cover 0.020 gives 0.21 × 2 + 0.26 × 2 + 0.05 = 0.99.
        /// </summary>
        private double GetStirrupLength(RectangularConcreteColumnProperties concreteColumn)
        {
            double reducedWidth = concreteColumn.Width - 2 * concreteColumn.Cover;
            double reducedDepth = concreteColumn.Depth - 2 * concreteColumn.Cover;
            double StirrupLength = reducedWidth * 2 + reducedDepth * 2 + 0.050;

            return StirrupLength;
        }
        /// <summary>
        /// One stirrup per spacing over the member length, rounded up, plus two; zero when the
        /// section has no stirrups. Example: 3.0 at 0.20 gives 15 + 2 = 17.
        /// </summary>
        private int GetNumberOfStirrups(RectangularConcreteColumnProperties concreteColumn)
        {
            if (concreteColumn?.Stirrups != null)
            {
                double distanceBetweenStirrups = concreteColumn?.Stirrups?.Spacing ?? 0.0;
                int NumberOfStirrups = (int)Math.Ceiling(GetLength() / distanceBetweenStirrups) + 2;
                return NumberOfStirrups;
            }
            return 0;
        }

        private double GetAsFromLongitudinalRebars(double lengthRebars, RectangularConcreteColumnProperties concreteColumn)
        {
            // Despite the name this accumulates steel volume in m³; kg comes later by density.
            // Each side and top/bottom count stands for one bar on each of two faces.
            double reinforcementMassInKgFromSides = 
            lengthRebars *
            (2 * concreteColumn.NumberOfSideRebars *
            GetAs(concreteColumn.SideRebarDiameter));
            reinforcementMassInKgFromSides += 
            lengthRebars *
            (2 * concreteColumn.NumberOfTopAndBottomRebars *
            GetAs(concreteColumn.TopAndBottomRebarDiameter));
            // Example for the corners: four 0.016 bars of 2.01e-4 m² each over 2.96 m give about
            // 2.38e-3 m³.
            reinforcementMassInKgFromSides += 
            lengthRebars *
            (4 *
            GetAs(concreteColumn.CornerRebarDiameter));
            return reinforcementMassInKgFromSides;
        }

        /// <summary>
        /// Steel volume of all stirrups is count × bar area × perimeter length, e.g. 17 × 5.03e-5 ×
        /// 0.99 ≈ 8.5e-4 m³. A missing stirrup diameter gives zero area.
        /// </summary>
        private double GetAsStirrup(RectangularConcreteColumnProperties concreteColumn)
        {
            int NumberOfStirrups = GetNumberOfStirrups(concreteColumn);
            double StirrupLength = GetStirrupLength(concreteColumn);
            double AsStirrup = NumberOfStirrups * GetAs(concreteColumn?.Stirrups?.Diameter) * StirrupLength;
            return AsStirrup;
        }

        /// <summary>
        /// Steps down from 0.500 by 0.010, rounded to three decimals to drop floating-point
        /// residue, and stops at the first value below 0.050, well before the 100-pass cap. The
        /// list ends up largest first.
        /// </summary>
        private static List<double> GetStirrupSpacingOptions()
        {
            List<double> listwithdouble = new List<double>();
            for (int i = 0; i < 100; i++)
            {
                double minValue = 0.050;
                double maxValue = 0.500;
                double descendingValue = maxValue - (i * 0.010);
                if (descendingValue < minValue)
                {
                    break;
                }
                listwithdouble.Add(Math.Round(descendingValue, 3));
            }
            listwithdouble = listwithdouble.OrderByDescending(item => item).ToList();
            return listwithdouble;
        }

        /// <summary>
        /// Gross section area times member length, e.g. 0.300 × 0.250 × 3.0 = 0.225 m³. A
        /// non-rectangular argument makes the cast null, and this line then throws.
        /// </summary>
        protected override double GetConcreteVolume(ConcreteColumnProperties concreteColumn1)
        {
            RectangularConcreteColumnProperties? concreteColumn = concreteColumn1 as RectangularConcreteColumnProperties;
            double concreteVolume = concreteColumn.Depth * concreteColumn.Width * GetLength();
            return concreteVolume;
        }

        /// <summary>
        /// Reports the bar and stirrup counts next to the steel mass, using the same count helpers
        /// as the quantity hooks.
        /// </summary>
        protected override string OptimizeForAsPlusLayupMessage(ConcreteColumnProperties concreteColumn, double ReinforcementInkg)
        {
            int numberOfRebars = GetNumberOfRebars(concreteColumn);
            int numberOfStirrups = GetNumberOfStirrups(concreteColumn as RectangularConcreteColumnProperties);

            string OkMessage =
                $"Number of Stirrups: {numberOfStirrups}\n Number of longitudinal reinforcement: {numberOfRebars}\n Reinforcement: {ReinforcementInkg.ToString("N0")} kg";
            return OkMessage;
        }
    }
}
