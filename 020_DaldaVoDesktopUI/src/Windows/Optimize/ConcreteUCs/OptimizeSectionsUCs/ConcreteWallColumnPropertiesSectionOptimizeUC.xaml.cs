/*
 * Collects candidate thicknesses, concrete strength classes, rebar sizes, rebar spacings and a
 * number of rebar nets for a concrete wall, with defaults taken from the wall's current
 * properties, and turns them into a ConcreteWallSectionOptimizer. Each input change raises
 * InputChangedEvent carrying GetCount, so a listener can ask how many combinations the current
 * inputs give. GetCount builds an optimizer with empty prices and zero emissions, then counts over
 * its parameter options. The wall and model are stored only at the end of the constructor, so
 * every optimizer is built from them after construction.
 */
using DaldaVo.DesktopUI.EventArguments;
using static DaldaVo.DesktopUI.Services.UnitService;
using DaldaVo.Library.GeneticOptimization.Enums;
using DaldaVo.Library.GeneticOptimization.Models;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Concrete;
using PolyOptimization.GeneticOptimization.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs
{
    /// <summary>
    /// Interaction logic for ConcreteWallColumnPropertiesSectionOptimizeUC.xaml
    /// </summary>
    public partial class ConcreteWallColumnPropertiesSectionOptimizeUC : SharedOptimizeSectionsUsercontrol,  IOptimizeConcreteSections
    {
        /// <summary>
        /// Supplies cover, aggregate size and reinforcement materials to every optimizer built
        /// here.
        /// </summary>
        private  readonly ConcreteWallProperties _beam;
        private readonly DaldaVoModel _model;  
        public event EventHandler<CountEventArgs>? InputChangedEvent;
        public string ThicknessValue { get; set; }
        public ValueWithUnit<Lenght> ThicknessMinSpacingValue { get; }
        public ValueWithUnit<Lenght> ThicknessMaxSpacingValue { get; }
        public ValueWithUnit<Lenght> ThicknessStepSpacingValue { get; }
        public string ReinforcementSizeValue { get; set; }
        // A change of the number of nets is an input change like the others, so the optimizer is
        // built again with it.
        private int _numberOfRebarNet;
        public int NumberOfRebarNet { get => _numberOfRebarNet; set { _numberOfRebarNet = value; PropertyChanged(); } }
        public ValueWithUnit<Lenght> ReinforcementMinSpacingValue { get; }
        public ValueWithUnit<Lenght> ReinforcementMaxSpacingValue { get; }
        public ValueWithUnit<Lenght> ReinforcementStepSpacingValue { get; }
        public string GeometryUnit { get { return GeometryConverter.DisplayUnit; } }

        /// <summary>
        /// Returns false when the thickness text, the strength selection or the rebar size text
        /// cannot be read as options, and lets any exception through unchanged.
        /// </summary>
        bool IOptimizeConcreteSections.TryCreateConcreteSectionOptimizer(out ConcreteColumnSectionOptimizer optimizer, DaldaVoModel model, OptimizeMethod optimizeMethod,
           Dictionary<string, double> concretePrices, double reinforcementPrice, Dictionary<string, double> concreteGWP, double reinforcementGWP)
        {
            try
            {
                // Assigned first so the out parameter is set on the false path too; that optimizer
                // carries only prices and emissions.
                optimizer = new ConcreteWallSectionOptimizer(model, optimizeMethod)
                {
                    ConcretePrices = concretePrices,
                    ReinforcementPrice = reinforcementPrice,
                    ConcreteGWP = concreteGWP,
                    ReinforcementGWP = reinforcementGWP
                };

                // All three must succeed, and the first failure stops the rest from being read.
                if (ThicknessInputBox.GetOptions(out List<double> thicknes) &&
                    ConcreteStrengthComboBox.GetConcreteStrengthOptions(out var concreteStrengths) &&
                    ReinforcementSizeValue.GetOptions(out var rebarSizes))
                {
                    // Thicknesses and rebar sizes are typed in the display unit and converted to
                    // SI here; strength classes need no conversion.
                    thicknes = ConverToSI(thicknes);                    
                    rebarSizes = ConverToSI(rebarSizes);
                    // Spacings come out already in SI, e.g. min 0.05, max 0.2, step 0.05 gives
                    // 0.05, 0.1, 0.15 and 0.2.
                    var spacins = GetDoublesBetweenInSteps(ReinforcementMinSpacingValue.GetSIValue(), ReinforcementMaxSpacingValue.GetSIValue(), ReinforcementStepSpacingValue.GetSIValue());
                    // With exactly two nets the secondary net gets the same size and spacing
                    // options as the primary; otherwise it gets one null option.
                    optimizer = new ConcreteWallSectionOptimizer(model, optimizeMethod)
                    {
                        pThickness = thicknes,
                        pConcreteStrengths = concreteStrengths,
                        pNumberOfRebarNet = [NumberOfRebarNet],
                        pPrimaryRebarSize = rebarSizes.ToList(),
                        pPrimaryRebarSpacing = spacins.ToList(),
                        pSecondaryRebarSize = NumberOfRebarNet != 2 ? [null] : rebarSizes.Cast<double?>().ToList(),
                        pSecondarySpacing = NumberOfRebarNet != 2 ? [null] : spacins.Cast<double?>().ToList(),
                        ConcreteCover = _beam.Cover,
                        AggregateSize = _beam.ConcreteStrengthClass.AggregateSize,
                        LongitudinalReinforcement = _beam.LongitudinalReinforcement,
                        StirrupReinforcement = _beam.Stirrups?.Material ?? StandardReinforcement.Y,
                        ConcretePrices = concretePrices,
                        ReinforcementPrice = reinforcementPrice,
                        ConcreteGWP = concreteGWP,
                        ReinforcementGWP = reinforcementGWP,
                    };
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns 0 when the inputs cannot be read. Parameters whose options are null or all null
        /// are left out, so the single-null secondary lists of a one-net wall do not change the
        /// count.
        /// </summary>
        private long GetCount(OptimizeMethod optimizeMethod)
        {
            if (((IOptimizeConcreteSections)this).TryCreateConcreteSectionOptimizer(out var optimizer, _model, optimizeMethod, [], 0, [], 0))
            {
                var parameters = optimizer.GetParameters().ToList();

                var values = new List<List<object>>();
                foreach (var p in parameters)
                {
                    if (p.ParameterOptions != null && p.ParameterOptions.Any(x => x != null)) values.Add([.. p.ParameterOptions]);
                }

                return values.GetCombinationsCount();
            }
            return 0;
        }
        /// <summary>
        /// Widens each int to double and reuses the double overload; null gives an empty list.
        /// </summary>
        private List<double> ConverToSI(IEnumerable<int> input)
        {
            return input != null
                ? ConverToSI(input.ToList().ConvertAll(x => (double)x))
                : [];

        }
        /// <summary>
        /// Converts each value from the display unit to SI in input order; null gives an empty
        /// list.
        /// </summary>
        private List<double> ConverToSI(IEnumerable<double> input)
        {
            var result = new List<double>();
            if (input != null)
            {
                foreach (var value in input)
                {
                    result.Add(GeometryConverter.GetSIValue(value));
                }
            }
            return result;
        }
        public ConcreteWallColumnPropertiesSectionOptimizeUC(ConcreteWallProperties beam, DaldaVoModel model)
        {
            // Defaults are SI values from the wall, turned into input text by GetDefaultInput.
            ThicknessValue = GetDefaultInput([beam.Thickness]);
            ThicknessMinSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Thickness);
            ThicknessMaxSpacingValue = GeometryConverter.CreateValueWithUnit(beam.Thickness);
            ThicknessStepSpacingValue = GeometryConverter.CreateValueWithUnit(0.05);
            // The wall's own primary diameter is offered alongside the standard sizes, and so is
            // its secondary one, or 0.008 when it has no secondary net.
            ReinforcementSizeValue = GetDefaultInput([0.008, 0.01, 0.012, 0.014, 0.016, 0.020, beam.PrimaryRebarNet.Diameter, beam.SecondaryRebarNet?.Diameter ?? 0.008]);
            NumberOfRebarNet = beam.SecondaryRebarNet != null ? 2 : 1;
            ReinforcementMinSpacingValue = GeometryConverter.CreateValueWithUnit(0.05);
            ReinforcementMaxSpacingValue = GeometryConverter.CreateValueWithUnit(0.5);
            ReinforcementStepSpacingValue = GeometryConverter.CreateValueWithUnit(0.05);

            // The bound properties are set before this call, so the bindings find their defaults
            // when the markup loads.
            InitializeComponent();
            ConcreteStrengthComboBox.SetSelectedOptions([beam.ConcreteStrengthClass.Name]);
            // Strength selection and property changes both end in the same handler.
            ConcreteStrengthComboBox.SelectedChangedEvent += _PropertyChangedEvent;
            PropertyChangedEvent += _PropertyChangedEvent;

            _beam = beam;
            _model = model;
        }

        private void _PropertyChangedEvent(object? sender, EventArgs e)
        {
            // GetCount is passed as a delegate, so counting happens only when the listener calls
            // it.
            InputChangedEvent?.Invoke(this, new CountEventArgs(GetCount));
        }
        /// <summary>
        /// Order of the bounds does not matter: (3, 1) gives 1, 2, 3, and equal bounds give one
        /// value.
        /// </summary>
        private List<int> GetIntsBetween(int minInput, int maxInput)
        {
            var result = new List<int>();

            var minValue = Math.Min(minInput, maxInput);
            var maxValue = Math.Max(minInput, maxInput);

            for (int i = minValue; i < maxValue; i++)
            {
                result.Add(i);
            }

            result.Add(minValue);
            result.Add(maxValue);

            return [.. result.Distinct()];
        }
        /// <summary>
        /// Steps are added only when min and step are both positive; otherwise just min and max are
        /// returned, and equal bounds collapse to one value.
        /// </summary>
        private List<double> GetDoublesBetweenInSteps(double minInput, double maxInput, double step)
        {
            var result = new List<double>();

            var minValue = System.Math.Min(minInput, maxInput);
            var maxValue = System.Math.Max(minInput, maxInput);


            if (minValue > 0 && step > 0)
            {
                for (double i = minValue; i < maxValue; i += step)
                {
                    result.Add(i);
                }
            }

            result.Add(minValue);
            result.Add(maxValue);

            return [.. result.Distinct()];
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            PropertyChanged();
        }

        /// <summary>
        /// Skips changes made before the control has loaded, such as the slider's initial value.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if(IsLoaded)
                PropertyChanged();
        }

        /// <summary>
        /// The candidates are the 8 mm bar diameter, aggregate size plus 5 mm, and 20 mm; e.g. dg
        /// 0.0165 gives 0.0215, which rounds up to 0.022.
        /// </summary>
        private double GetMinSpacingBetweenSize8Rebars(double dg)
        {
            double MinimumSpacingFactor = 1.0;
            double MinimumGap = 5.0 / 1000.0;

            double[] values =
            [
                MinimumSpacingFactor * 8.0 / 1000.0,
                (dg + MinimumGap),
                20.0 / 1000.0
            ];
            // Take the maximum of the values, rounded up to whole millimetres
            double spacing = Math.Ceiling(values.Max() * 1000) / 1000;

            return spacing;
        }

        /// <summary>
        /// Width left after cover and a 6 mm secondary bar on each side must fit n bars of 8 mm and
        /// n - 1 gaps, tried from 5 down to 3, with 2 as the floor. E.g. width 0.2, cover 0.03, dg
        /// 0.016 leaves 0.128, and 5 bars need 0.04 + 0.084 = 0.124, so 5.
        /// </summary>
        private int GetMaxNumberOfRebars(double width, double concreteCover, double dg)
        {
            double spacing = GetMinSpacingBetweenSize8Rebars(dg);
            double diameter = 8.0 / 1000.0;
            double secondaryRebarSize = 6.0 / 1000.0;

            double widthForRebars = width - 2*concreteCover - 2*secondaryRebarSize;
            if (widthForRebars - 5*diameter - 4*spacing >= 0) return 5;
            else if (widthForRebars - 4*diameter - 3*spacing >= 0) return 4;
            else if (widthForRebars - 3*diameter - 2*spacing >= 0) return 3;
            else return 2;
        }
        /// <summary>
        /// Uses half the height less cover and one 6 mm bar; e.g. height 0.3, cover 0.03, dg 0.016
        /// leaves 0.114, and 3 layers need 0.024 + 2.5 × 0.021 = 0.0765, so 3.
        /// </summary>
        private int GetMaxNumberOfLayers(double height, double concreteCover, double dg)
        {
            double spacing = GetMinSpacingBetweenSize8Rebars(dg);
            double diameter = 8.0 / 1000.0;
            double secondaryRebarSize = 6.0 / 1000.0;

            double heightForRebars = height/2 - concreteCover - secondaryRebarSize;
            if (heightForRebars - 3 * diameter - 2.5 * spacing >= 0) return 3;
            else if (heightForRebars - 2 * diameter - 1.5 * spacing >= 0) return 2;
            else return 1;
        }
    }
}
