/*
 * Scores candidate concrete sections for a genetic search. A subclass turns parameter genes into
 * column or wall properties, and those properties are then either checked against the shared
 * DaldaVoModel or priced by one objective. The constructor binds OptimizationMethod to exactly one
 * of three objectives, so an instance measures reinforcement quantity, CO₂e or cost, never a mix.
 * Validation and each objective call ConvertToConcreteColumn first, then the subclass hooks for
 * bar length, steel volume, stirrups and concrete volume, all of which measure lengths from the
 * model's location span. Validation writes into the shared model, while the objectives only read
 * its span.
 */
using DaldaVo.Library.Extensions;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Results;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;
using BelveZa.Library.Models;
using PolyOptimization.Data;
using PolyOptimization.GeneticOptimization.Models;
using System.Runtime.CompilerServices;

namespace DaldaVo.Library.GeneticOptimization.Models
{
    /// <summary>
    /// Subclasses supply the candidate lists, the conversion from genes to properties and the
    /// quantity hooks; the objectives here only combine what those hooks return.
    /// </summary>
    public abstract class ConcreteColumnSectionOptimizer : ISectionOptimizer
    {
        /// <summary>
        /// Candidate strength-class names, offered as one gene by the subclasses' GetParameters.
        /// </summary>
        public List<string> pConcreteStrengths { get; init; } = ["C35", "C40"];

        /// <summary>
        /// Lengths are in metres throughout. This cover is passed to the factories, and the cover
        /// they store is subtracted at both member ends when bar length is computed.
        /// </summary>
        public double ConcreteCover { get; set; } = 0.020; //20. mm
        public double AggregateSize { get; set; } = 0.016; //16. mm
        public Reinforcement LongitudinalReinforcement { get; set; } = StandardReinforcement.Y;
        public Reinforcement StirrupReinforcement { get; set; } = StandardReinforcement.Y;
        public ConcreteStrengthClass CustomConcreteStrengthClass { get; set; } = new StandardConcreteStrengthClass("C30");

        /// <summary>
        /// Reinforcement rates are per tonne, so the cost and CO₂ objectives convert kilograms to
        /// tonnes before multiplying.
        /// </summary>
        public double ReinforcementPrice { get; set; } = 6000; //per ton
        public double ReinforcementGWP { get; set; } = 684;    //kg CO₂e/ton

        public DaldaVoModel DaldaVoModel { get; }
        public Func<ParameterCollection, OptimizeResultModel> OptimizationMethod { get; set; }
        public Func<ParameterCollection, ValidateResultModel> ValidateResultMethod { get; set; }

        /// <summary>
        /// Per-cubic-metre rates keyed by strength-class name. They have no default, so the
        /// matching objective needs them assigned with an entry for every class name a converted
        /// section can carry, or the lookup throws.
        /// </summary>
        public Dictionary<string, double> ConcretePrices { get; set; }
        public Dictionary<string, double> ConcreteGWP { get; set; }

        public ConcreteColumnSectionOptimizer(DaldaVoModel daldaVoModel, OptimizeMethod optimizeMethod)
        {
            DaldaVoModel = daldaVoModel;
            // Only these three enum values are accepted; any other value fails construction rather
            // than leaving OptimizationMethod unset.
            if (optimizeMethod == OptimizeMethod.OptimizeForAsPlusLayup)
                OptimizationMethod = OptimizeForAsPlusLayup;
            else if (optimizeMethod == OptimizeMethod.OptimizeForC02)
                OptimizationMethod = OptimizeForC02;
            else if (optimizeMethod == OptimizeMethod.OptimizeForCost)
                OptimizationMethod = OptimizeForCost;
            else
                throw new ArgumentException($"Unknown OptimizeMethod: {optimizeMethod}");

            // Validation is the same whichever objective was chosen.
            ValidateResultMethod = ValidateCalculationOK;
        }

        public abstract ParameterCollection GetParameters();
        public abstract ConcreteColumnProperties ConvertToConcreteColumn(ParameterCollection parameters);

        protected abstract double GetAsStirrup(ConcreteColumnProperties concreteColumn);

        protected abstract int GetNumberOfRebars(ConcreteColumnProperties concreteColumn);

        protected abstract double FindMaxRebarSize();

        protected abstract double GetLengthRebars(ConcreteColumnProperties concreteColumn);
        protected abstract double GetAsFromLongitudinalRebars(double lengthRebars, ConcreteColumnProperties concreteColumn);

        protected abstract string OptimizeForAsPlusLayupMessage(ConcreteColumnProperties concreteColumn, double ReinforcementInkg);
        protected abstract double GetConcreteVolume(ConcreteColumnProperties concreteColumn);

        /// <summary>
        /// Mutation rules add nothing here: the collection is returned unchanged.
        /// </summary>
        public ParameterCollection ApplyMutationRules(ParameterCollection parameters)
        {
            return parameters;
        }

        /// <summary>
        /// Validation mutates the shared model: each call replaces DaldaVoModel.ColumnProperties
        /// before solving, so calls on one instance must not overlap.
        /// </summary>
        public ValidateResultModel ValidateCalculationOK(ParameterCollection parameters)
        {
            ConcreteColumnProperties? concreteColumn = ConvertToConcreteColumn(parameters);
            DaldaVoModel.ColumnProperties = concreteColumn;

            // Solve's result must be a DaldaVoConcreteResult or null; any other type makes this
            // cast throw.
            DaldaVoConcreteResult? result = (DaldaVoConcreteResult?)DaldaVoModel.Solve();

            double? ULSSUtilization = result?.GetULSUtilization();
            double? fireUtilization = result?.GetFireUtilization();
            // Only beam deflection equations count, and the worst utilization is kept. An empty or
            // missing list gives null, so deflection is left out of the score.
            List<SE_DeflectionBase>? deflectionBases = result?.GetSLSDesignEquations().Where(item => item.Item1 is SE2000_DeflectionBeam).Select(item => item.Item1).Cast<SE_DeflectionBase>().ToList();
            double? deflectionUtilization = deflectionBases != null && deflectionBases.Any() ? deflectionBases.Max(item => item.Utilization) : null;
            // True only when the checker exists and reported no errors; a missing result or
            // checker counts as failing.
            bool isConcreteSectionCheckerOkOrNotNull = result?.GetConcreteSectionChecker()?.ErrorMessages.Any() == false;
            List<string>? OKMessages = result?.GetConcreteSectionChecker()?.OKMessages;
            List<string>? ErrorMessages = result?.GetConcreteSectionChecker()?.ErrorMessages;

            // A candidate passes only when all three conditions hold, and a pass carries a null
            // score.
            if (result != null && result.IsOkay() && isConcreteSectionCheckerOkOrNotNull)
            {
                return new ValidateResultModel(true, null);
            }
            else
            {
                double RulesFollowingRatio;
                // Missing checker lists add nothing to the partial score. With zero messages in
                // total the division gives NaN.
                RulesFollowingRatio = ErrorMessages != null && OKMessages != null ? 1 - ErrorMessages.Count / ((double)OKMessages.Count + ErrorMessages.Count) : 0;
                // Each available utilization adds its reciprocal, so lower utilizations score
                // higher. Example: 3 errors and 7 OK messages give 0.7, and a ULS utilization of
                // 1.25 adds 0.8, for 1.5. A utilization of 0 adds positive infinity.
                if (ULSSUtilization != null)
                {
                    RulesFollowingRatio = RulesFollowingRatio + 1 / ULSSUtilization.Value;
                }
                if (fireUtilization != null)
                {
                    RulesFollowingRatio = RulesFollowingRatio + 1 / fireUtilization.Value;
                }
                if (deflectionUtilization != null)
                {
                    RulesFollowingRatio = RulesFollowingRatio + 1 / deflectionUtilization.Value;
                }
                return new ValidateResultModel(false, RulesFollowingRatio);
            }
        }

        /// <summary>
        /// Objective for steel quantity: longitudinal plus stirrup volume, plus a term that grows
        /// with the bar count and with the largest candidate bar size rather than the size in this
        /// candidate.
        /// </summary>
        public OptimizeResultModel OptimizeForAsPlusLayup(ParameterCollection parameters)
        {
            ConcreteColumnProperties concreteColumn = ConvertToConcreteColumn(parameters);
            double LengthRebars = GetLengthRebars(concreteColumn);
            double AsFromLongitudinalRebars = GetAsFromLongitudinalRebars(LengthRebars, concreteColumn);
            double AsStirrup = GetAsStirrup(concreteColumn);
            double NumberOfRebars = GetNumberOfRebars(concreteColumn);
            double MaxRebarSize = FindMaxRebarSize();
            double oneBarLenghtWeigth = LengthRebars * GetAs(MaxRebarSize);
            // This term is bar length squared times bar count times the area of the largest size,
            // so a subclass that reports zero bars makes it vanish.
            double AsFromTransverseRebars = LengthRebars * NumberOfRebars * oneBarLenghtWeigth;
            double totalAsLongitudinalAndStirrup = AsFromLongitudinalRebars + AsStirrup;
            double allAsComined = totalAsLongitudinalAndStirrup + AsFromTransverseRebars;
            // Only longitudinal and stirrup steel go into the kilogram figure shown in the
            // message; the bar-count term enters the score alone.
            double ReinforcementInkg = totalAsLongitudinalAndStirrup * ReinforcementData.ReinforcementDensity;
            string OkMessage = OptimizeForAsPlusLayupMessage(concreteColumn, ReinforcementInkg);
            // The score is the combined volume times 1,000,000, e.g. 0.0025 becomes 2500; the
            // unscaled value is passed alongside.
            OptimizeResultModel optimizeResult = new OptimizeResultModel(allAsComined * 1000000, allAsComined, OkMessage);

            return optimizeResult;
        }

        /// <summary>
        /// Objective for embodied carbon: concrete volume times the class's GWP rate, plus steel
        /// tonnes times ReinforcementGWP.
        /// </summary>
        public OptimizeResultModel OptimizeForC02(ParameterCollection parameters)
        {
            ConcreteColumnProperties concreteColumn = ConvertToConcreteColumn(parameters);
            double ConcreteGWPLocal = ConcreteGWP[concreteColumn.ConcreteStrengthClass.Name];
            double ReinforcementGWPLocal = ReinforcementGWP;
            double ConcreteVolume = GetConcreteVolume(concreteColumn);
            double LengthRebars = GetLengthRebars(concreteColumn);
            double AsFromLongitudinalRebars = GetAsFromLongitudinalRebars(LengthRebars, concreteColumn);
            double AsStirrup = GetAsStirrup(concreteColumn);

            //Massa stål i kg
            double ReinforcementInKg = (AsFromLongitudinalRebars + AsStirrup) * ReinforcementData.ReinforcementDensity;
            double ReinforecementInTon = ReinforcementInKg / 1000;

            // Example: 0.225 m³ at a rate of 300 gives 67.5, and 0.05 t at 684 gives 34.2, for a
            // total of 101.7 and a score of 101,700,000.
            double CO2Value = (ConcreteVolume * ConcreteGWPLocal) + (ReinforcementGWPLocal * ReinforecementInTon);


            string OkMessage = $"Concrete: {ConcreteVolume.ToString("N3")} m³\n Reinforcement: {ReinforcementInKg.ToString("N0")} kg\n CO₂: {CO2Value.ToString("N0")} kg CO₂e";
            OptimizeResultModel optimizeResult = new OptimizeResultModel(CO2Value * 1000000, CO2Value, OkMessage);

            return optimizeResult;
        }

        /// <summary>
        /// Works like OptimizeForC02, with ConcretePrices and ReinforcementPrice in place of the
        /// GWP rates.
        /// </summary>
        public OptimizeResultModel OptimizeForCost(ParameterCollection parameters)
        {
            ConcreteColumnProperties concreteColumn = ConvertToConcreteColumn(parameters);
            double ConcretePricesLocal = ConcretePrices[concreteColumn.ConcreteStrengthClass.Name];
            double ReinforcementPriceLocal = ReinforcementPrice;
            double ConcreteVolume = GetConcreteVolume(concreteColumn);
            double LengthRebars = GetLengthRebars(concreteColumn);
            double AsFromLongitudinalRebars = GetAsFromLongitudinalRebars(LengthRebars, concreteColumn);
            double AsStirrup = GetAsStirrup(concreteColumn);

            //Massa stål i kg
            double ReinforcementInKg = (AsFromLongitudinalRebars + AsStirrup) * ReinforcementData.ReinforcementDensity;
            double ReinforecementInTon = ReinforcementInKg / 1000;

            double Cost = (ConcreteVolume * ConcretePricesLocal) + (ReinforcementPrice * ReinforecementInTon);


            string OkMessage = $"Concrete: {ConcreteVolume.ToString("N3")} m3\n Reinforcement: {ReinforcementInKg.ToString("N0")} kg\n Cost: {Cost.ToString("N0")}";
            OptimizeResultModel optimizeResult = new OptimizeResultModel(Cost * 1000000, Cost, OkMessage);
            return optimizeResult;
        }

        /// <summary>
        /// Bar cross-section area πd²/4 in m² from a diameter in metres, e.g. 0.016 gives about
        /// 2.01e-4. Null counts as no bar.
        /// </summary>
        protected double GetAs(double? size)
        {
            if (size != null)
            {
                double OnebarSize = Math.PI / 4 * Math.Pow((double)size, 2);
                return OnebarSize;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Member length is the span between the model's smallest and largest location; every
        /// volume and stirrup count scales with it.
        /// </summary>
        protected double GetLength()
        {
            double totalLength = DaldaVoModel.GetMaxLocation() - DaldaVoModel.GetMinLocation();
            return totalLength;
        }

        /// <summary>
        /// Example: a span of 3.0 with cover 0.020 gives bars 2.96 long.
        /// </summary>
        protected double GetLengthRebars(double concreteCover)
        {
            double LengthRebars = GetLength() - 2 * concreteCover;
            return LengthRebars;
        }
    }
}
